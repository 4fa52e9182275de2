/*
 * Ties a window's visibility to a window manager and to BackButtonManager. On enable, it asks the
 * manager for a pre-check, then one frame later registers the back button and shows the window. On
 * disable, it unregisters and asks the manager to hide the window. The hide is skipped if the
 * application is quitting, if LoadingManager.IsNotChangeLevel is true, or if DisableEventBlock was
 * called since the last enable. ScreenOut slides the window aside and ScreenIn brings it back.
 */
using UnityEngine;
using System.Collections;

public class GuildBackButtonSetter : MonoBehaviour {

	public WindowManagerValue	_windowValue;
	public GameObject	_objectWindowManager = null;

	bool			_applicationQuit = false;	
	bool			_disableEventBlock = false;

	void SelectTabIndex( int _index )
	{
		// Only a window that is off-screen is brought back.
		if( transform.localPosition != Vector3.zero )
		{
			ScreenIn();
		}		
	}

	void ScreenIn()
	{
		transform.localPosition = Vector3.zero;
		if (_objectWindowManager)
		{
			_objectWindowManager.SendMessage("ShowWindow", _windowValue);
		}

		// 백버튼 설정
		BackButtonManager.OpenWindow(this.gameObject);
	}

	void ScreenOut( int _count )
	{
		// Each count moves the window 1200 units to the right; for example, 2 puts it at x = 2400.
		transform.localPosition = new Vector3( 1200f * _count, 0f );
	}

	void OnApplicationQuit()
	{
		_applicationQuit = true;
	}


	void OnDestory()
	{
		StopAllCoroutines();

		// 백버튼 설정
		BackButtonManager.CloseWindow(this.gameObject);
	}

	void OnEnable()
	{
		if (_objectWindowManager)
		{
			_objectWindowManager.SendMessage("PreShowWindowCheck", _windowValue);
		}
		StopAllCoroutines();

		StartCoroutine("EnableProcess");
	}

	IEnumerator EnableProcess()
	{
		// Waiting one frame delays the registration and ShowWindow until after the enable
		// finishes.
		yield return null;

		// 백버튼 설정
		BackButtonManager.OpenWindow(this.gameObject);
		// A block set by DisableEventBlock lasts only until the next enable.
		_disableEventBlock = false;

		if (_objectWindowManager)
		{
			_objectWindowManager.SendMessage("ShowWindow", _windowValue);
		}
	}

	void OnDisable()
	{
		// 백버튼 설정
		BackButtonManager.CloseWindow(this.gameObject);

		if (_applicationQuit == true)
		{
			return;
		}

		if (LoadingManager.IsNotChangeLevel())
		{
			return;
		}

		if (_disableEventBlock == true)
		{
			return;
		}
		
		if (_objectWindowManager)
		{
			_objectWindowManager.SendMessage("HideWindow", this.gameObject );
		}
	}

	void DisableEventBlock()
	{
		_disableEventBlock = true;
	}

	void SetBackgroundType( BackgroundType _type )
	{
		_windowValue._bgType = _type;
	}
}
