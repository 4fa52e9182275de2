/*
 * Carries one talk sequence to the talk window: the lines to show, the object and method name to
 * notify at the end, and the auto close and side bar flags. Because it is a struct it is copied on
 * assignment, so OnEndTalk marks only the copy it is called on.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public struct LargeTalkValue
{
	private List<StoryTalkDataBasic>		_talkList;
	private GameObject						_objectEndReceiver;
	private string							_endFunctionName;
	private bool							_autoCloseWindow;
	private bool							_onEndTalk;
	private bool							_passSideBar;

	public LargeTalkValue( List<StoryTalkDataBasic> _list, GameObject _go, string _endFuc, bool _isCw, bool _passSideBar = false)
	{
		_talkList = _list;
		_objectEndReceiver = _go;
		_endFunctionName = _endFuc;
		_autoCloseWindow = _isCw;
		_onEndTalk = false;
		this._passSideBar = _passSideBar;
	}

	public List<StoryTalkDataBasic> GetStroyTalkList()
	{
		return _talkList;
	}

	public GameObject GetEndReciever()
	{
		return _objectEndReceiver;
	}

	public string GetEndFunctionName()
	{
		return _endFunctionName;
	}

	public bool IsEndReciever()
	{
		// A receiver counts only when both the object and the method name are set.
		return ( _objectEndReceiver != null && !string.IsNullOrEmpty(_endFunctionName) );
	}

	public bool IsCloseWindow()
	{
		return _autoCloseWindow;
	}

	public bool	IsEndTalk()
	{
		return _onEndTalk;
	}

	public StoryTalkDataBasic	GetTalkDataBasic(int _step)
	{
		// Steps outside the list return null instead of throwing, so a caller can step past the
		// last line without an exception.
		if (_step < 0 || _step >= _talkList.Count)
			return null;

		return _talkList[_step];
	}

	public bool IsPassSideBar()
	{
		return _passSideBar;
	}

	public void OnEndTalk()
	{
		_onEndTalk = true;
	}
}
