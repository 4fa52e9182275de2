/*
 * Keeps a static list of open windows, each with its optional WindowDepth, so the back key can
 * find and close the topmost one. Windows register on open and unregister on close. LoadScene
 * resets the list and both block flags.
 */
using UnityEngine;
using System.Collections.Generic;

public static class BackButtonManager
{
	private static bool								_backButtonBlock						=	false;
	private static bool								_battleReadyExtendWindowButtonBlock		=	false;
	
	private static List<BackButtonOpenWindowData>	_openWindowDataList			=	new	List<BackButtonOpenWindowData>();
	
	public static void LoadScene()
	{
		_openWindowDataList.Clear();
		_backButtonBlock	=	false;
		_battleReadyExtendWindowButtonBlock = false;
	}
	
	public static void OpenWindow(GameObject _gameObject)
	{
		// WindowDepth may be missing; such entries are still tracked and are chosen by
		// GetLastOpenWindow only as a fallback.
		BackButtonOpenWindowData	data	=	new BackButtonOpenWindowData(_gameObject.GetComponent<WindowDepth>(), _gameObject);
		
		for ( int i = 0; i < _openWindowDataList.Count; ++i )
		{
			if ( _openWindowDataList[i]._object == data._object )
			{
				// Reopening a tracked window moves its entry to the end instead of adding a
				// duplicate.
				_openWindowDataList.Remove(_openWindowDataList[i]);
				break;
			}
		}
		
		_openWindowDataList.Add(data);
		
		// Restarts the 0.2 s back-key delay, so a back press right after opening is ignored.
		if ( BackButtonChecker.instance )
			BackButtonChecker.instance.InitEscapeTime();
	}
	
	public static void CloseWindow(GameObject _gameObject)
	{
		for ( int i = 0, count = _openWindowDataList.Count; i < count; ++i )
		{
			if ( _openWindowDataList[i]._object == _gameObject )
			{
				_openWindowDataList.Remove(_openWindowDataList[i]);
				break;
			}
		}
	}
	
	/// <summary>
	/// Picks the entry with the highest panel depth; ties go to the one added later, because only a
	/// smaller depth is skipped. The running maximum starts at 0, so negative depths never win.
	/// When no entry has a usable depth, the last added entry is returned. Example: depths 10, 30,
	/// 30 return the third window.
	/// </summary>
	public static GameObject GetLastOpenWindow()
	{
		if ( _openWindowDataList.Count == 0 )
			return null;
		
		int			maxResult	=	0;
		GameObject	retObject	=	null;
		
		for ( int i = 0, count = _openWindowDataList.Count; i < count; ++i )
		{
			if ( _openWindowDataList[i]._windowDepth == null )
				continue;
			
			if ( maxResult > _openWindowDataList[i]._windowDepth._penelDepth )
				continue;
			
			maxResult	=	_openWindowDataList[i]._windowDepth._penelDepth;
			retObject	=	_openWindowDataList[i]._object;
		}
		
		if ( retObject == null )
			return _openWindowDataList[_openWindowDataList.Count - 1]._object;
		
		return retObject;
	}
	
	public static void AllCloseWindow(GameObject _objectIgnore = null)
	{
		if ( _openWindowDataList == null )
			return;
		
		// Walks from the end and sends OnClose to each window except the ignored one, then clears
		// the list and re-adds only that window.
		for ( int i = _openWindowDataList.Count - 1; i >= 0; --i )
		{
			if ( _objectIgnore != null )
			{
				if ( _openWindowDataList[i]._object == _objectIgnore )
					continue;
			}
			
			_openWindowDataList[i]._object.SendMessage("OnClose");
		}
		
		_openWindowDataList.Clear();
		
		if ( _objectIgnore )
			_openWindowDataList.Add(new BackButtonOpenWindowData(_objectIgnore.GetComponent<WindowDepth>(), _objectIgnore));
	}
	
	public static void BackButtonBlock(bool _b)
	{
		_backButtonBlock = _b;
	}
	
	public static bool IsBackButtonBlock()
	{
		return _backButtonBlock;
	}
	
	public static void SetBattleReadyExtendWindowButtonBlock( bool _b )
	{
		_battleReadyExtendWindowButtonBlock = _b;
	}
	
	public static bool IsBattleReadyExtendWindowButtonBlock()
	{
		return _battleReadyExtendWindowButtonBlock;
	}
	
	private struct BackButtonOpenWindowData
	{
		public WindowDepth	_windowDepth;
		public GameObject	_object;
		
		public BackButtonOpenWindowData(WindowDepth _wDepth, GameObject _obj)
		{
			_windowDepth	=	_wDepth;
			_object			=	_obj;
		}
	}
}
