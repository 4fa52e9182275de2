/*
 * Activates the channel window on click and sends it the optional _callFunction message. It then
 * selects tab 3 when ChannelManager reports a new in-game alarm and tab 0 otherwise.
 */
using UnityEngine;

public class LobbyButtonChannel : MonoBehaviour
{
	public GameObject	_objectTabWindow;

	public string		_callFunction;

	void OnClick()
	{
		if( _objectTabWindow == null )
			return;

		OnClickProcess();
	}

	void OnClickProcess()
	{
		_objectTabWindow.SetActive( true );
		if( !string.IsNullOrEmpty( _callFunction ) )
			_objectTabWindow.SendMessage( _callFunction );

		// 신규면 탭 변경
		int _index = 0;
		if( ChannelManager.instance.IsInGameAlarmNew() )
			_index = 3;

		_objectTabWindow.SendMessage( "CurrentSelectIndex", _index );
	}
}
