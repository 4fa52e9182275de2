/*
 * Ties a window object's active state to BackButtonManager and to a window manager object reached
 * by SendMessage. Enabling registers the window and sends PreShowWindowCheck, and a coroutine
 * sends ShowWindow one frame later. Disabling unregisters it and sends HideWindow, unless the
 * application is quitting, LoadingManager.IsNotChangeLevel reports true, or DisableEventBlock
 * arrived after the last EnableProcess. Messages to the manager carry the shared _windowValue,
 * except HideWindow, which carries this object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WindowManagerValue
{
	public	BackgroundType	_bgType;
	public	BattleMapType	_bmType;
	public	GameObject 		_gameObject		= null;
	public	bool			_scaleEvent		= true;
	public	bool			_backButton		= true;
}

public class BackButtonSetter : MonoBehaviour
{
	public WindowManagerValue 	_windowValue		= null;
	public GameObject 			_objectWindowManager= null;
	public bool		_disableOnCloseFun				= false;
	private bool	_applicationQuit;
	private bool	_disableEventBlock;

	#region function
	private void SelectTabIndex( int _index )
	{
		// Only a window that ScreenOut moved off the origin is brought back, so selecting a tab on
		// a visible window resends nothing.
		if( transform.localPosition != Vector3.zero )
		{
			ScreenIn();
		}
	}

	private void ScreenIn()
	{
		transform.localPosition = Vector3.zero;
		CallWindowManagerShowWindow();
		
		BackButtonManager.OpenWindow( gameObject );
	}

	private void ScreenOut( int _count )
	{
		// Shifts the window 2000 units along x per count; for example, a count of 2 puts it at x =
		// 4000.
		transform.localPosition = new Vector3( 2000.0f*_count, 0.0f );
	}

	private void OnApplicationQuit()
	{
		_applicationQuit = true;
	}
	
	private void OnDestory()
	{
		StopAllCoroutines();
		BackButtonManager.CloseWindow( gameObject );
	}

	private void OnEnable()
	{
		BackButtonManager.OpenWindow( gameObject );
		
		if( (bool)_objectWindowManager )
		{
			_objectWindowManager.SendMessage( "PreShowWindowCheck",	_windowValue );
		}

		// Stops any EnableProcess left from a quick disable and enable, so one ShowWindow follows
		// each enable.
		StopAllCoroutines();
		StartCoroutine( "EnableProcess" );
	}

	private IEnumerator EnableProcess()
	{
		yield return null;

		_disableEventBlock = false;
		CallWindowManagerShowWindow();
	}

	private void CallWindowManagerShowWindow()
	{
		if( (bool)_objectWindowManager )
		{
			_objectWindowManager.SendMessage( "ShowWindow", _windowValue );
		}
	}
	
	private void OnDisable()
	{
		BackButtonManager.CloseWindow( gameObject );
		if( _applicationQuit == true )
		{
			return;
		}
		if( LoadingManager.IsNotChangeLevel() == true )
		{
			return;
		}
		
		// Set by DisableEventBlock and cleared by the next EnableProcess.
		if( _disableEventBlock == true )
		{
			return;
		}
		
		if( (bool)_objectWindowManager )
		{
			_objectWindowManager.SendMessage( "HideWindow",	gameObject );
		}
	}

	private void OnClose()
	{
		if( _disableOnCloseFun == true )
		{
			return;
		}

		gameObject.SetActive( false );
	}
	#endregion

	#region WindowManager Message
	private void DisableEventBlock()
	{
		_disableEventBlock = true;
	}

	private void ChangeBackgroundType( BackgroundType _type )
	{
		// Changes the shared _windowValue, so later ShowWindow messages also carry the new
		// background type.
		_windowValue._bgType = _type;
		
		if( (bool)_objectWindowManager )
		{
			_objectWindowManager.SendMessage( "ChangeWindow", _windowValue );
		}
	}

	private void HideMainfo()
	{
		if( (bool)_objectWindowManager )
		{
			_objectWindowManager.SendMessage( "HideMainfo", _windowValue );
		}
	}
	#endregion
}
