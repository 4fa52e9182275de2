/*
 * Opens a tab window on click, optionally after a black-scene fade-in. It then sends the window
 * the configured message and, when _isTab is set, the tab index to select.
 */
using UnityEngine;

public class LobbyButtonTabLink : MonoBehaviour
{
	public bool				_isTab					= false;
	public bool				_isBlackScene			= false;
	public int				_tabIndex				= 0;
	public GameObject		_objectTabWindow		= null;
	public string			_callFunction			= null;

	void OnClick()
	{
		if( _objectTabWindow == null )
			return;

		if( _isBlackScene )
		{
			// Passes OnClickProcess as the SetFadeIn callback instead of calling it directly.
			BlackScene.instance.SetFadeIn( OnClickProcess );
		}
		else
		{
			OnClickProcess();
		}
	}

	void OnClickProcess()
	{
		_objectTabWindow.SetActive( true );

		if( _callFunction != string.Empty )
			_objectTabWindow.SendMessage( _callFunction );

		if( _isTab )
			_objectTabWindow.SendMessage( "CurrentSelectIndex", _tabIndex );
	}

	void SetTabIndex( int _index )
	{
		_tabIndex = _index;
	}
}
