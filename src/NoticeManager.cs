/*
 * Keeps the list of server notices, each with a countdown, drops expired ones when the list is
 * read, and tracks which notices the user has seen. Seen notice indices are saved per user as a
 * comma-separated PlayerPrefs string. LoadNoticePlayerPrefs marks only notices already added, so
 * it must run after AddNoticeBasic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class NoticeBasic
{
	public uint						_index					= 0;
	public string					_title					= string.Empty;
	public string					_text					= string.Empty;
	public string					_url					= string.Empty;
	public int						_remainSec				= 0;
	public string					_magicValue				= string.Empty; // 추후 값이 여러개 올 경우 구분 할 수 있는 구분자

	private bool					_isNew					= false;
	private long					_secondsCheckTicks		= 0;
	
	public NoticeBasic(uint _index, string _title, string _text, string _url, int _remainSec, string _magicValue)
	{
		this._index				= _index;
		this._title				= _title;
		this._text				= _text;
		this._url				= _url;
		this._remainSec			= _remainSec;
		this._magicValue		= _magicValue;

		this._isNew				= true;
		this._secondsCheckTicks = DateTime.Now.Ticks;
	}
	public void SetNewState(bool _newState)
	{
		_isNew = _newState;
	}
	
	public bool IsNew()
	{
		return _isNew;
	}
	public int GetRemainSeconds()
	{
		// Counts down from construction, subtracting whole elapsed seconds (truncated) from
		// _remainSec and clamping at 0.
		return Mathf.Max(0, _remainSec - (int)((DateTime.Now.Ticks - _secondsCheckTicks) / 10000000L));
	}
}

public static class NoticeManager
{
	public static List<NoticeBasic> _noticeBasicList = new List<NoticeBasic>();
	public static List<uint> _noticeIndexList = new List<uint>();

	public static bool _isLoginUpdate = true;
	public static uint _lastIndex = 0;
	
	public static void ReGameInit()
	{
		_lastIndex	= 0;
		_isLoginUpdate = true;
		_noticeBasicList.Clear();
		_noticeIndexList.Clear();
	}

	public static uint GetLastIndex()
	{
		return _lastIndex;
	}

	public static void AddNoticeBasic(NoticeBasic _basic)
	{
		// _lastIndex tracks the highest index seen, including expired notices that are not stored.
		if (_lastIndex < _basic._index)
		{
			_lastIndex = _basic._index;
		}
	
		if (_basic.GetRemainSeconds() > 0)
		{
			_noticeBasicList.Add(_basic);
		}
	}
	public static List<NoticeBasic> GetNoticeList()
	{
		List<NoticeBasic> deleteList = null;
		// Expired notices are collected first and removed afterward, so removals do not disturb
		// the index loop.
		for (int i = 0, max = _noticeBasicList.Count; i < max; ++i)
		{
			if (_noticeBasicList[i].GetRemainSeconds() <= 0)
			{
				if (deleteList == null)
				{
					deleteList = new List<NoticeBasic>();
				}
				deleteList.Add(_noticeBasicList[i]);
			}
		}

		if (deleteList != null)
		{
			for (int i = 0, max = deleteList.Count; i < max; ++i)
			{
				_noticeBasicList.Remove(deleteList[i]);
			}
		}

		// Sorted newest first by descending index; the stored list itself is returned, not a copy.
		_noticeBasicList.Sort((x, y) => y._index.CompareTo(x._index));

		return _noticeBasicList;
	}
	//새로운 공지사항 여부 확인
	public static bool IsNewNotice()
	{
		List<NoticeBasic> list = _noticeBasicList;

		for(int i = 0, max = list.Count; i < max; ++i)
		{
			// Expired notices are skipped here but stay in the list until GetNoticeList prunes
			// them.
			if (list[i].GetRemainSeconds() <= 0)
			{
				continue;
			}

			if(list[i].IsNew())
			{
				return true;
			}
		}
		return false;
	}

	//player pref 읽어오기
	public static void LoadNoticePlayerPrefs()
	{
		string value = PlayerPrefs.GetString(UserDataManager.UserData.GetUserIndex().ToString() + "_noticeIndexList");

		if(value == null || value == string.Empty)
		{
			return;
		}

		string[] split = value.Split(',');

		for (int i = 0; i < split.Length; ++i)
		{
			if(String.IsNullOrEmpty(split[i]))
			{
				continue;
			}
			
			// Indices with no matching notice are skipped and so dropped at the next save; a
			// non-numeric entry makes Convert.ToUInt32 throw.
			uint index = Convert.ToUInt32(split[i]);

			NoticeBasic basic = GetNoticeBasic(index);
			if (basic != null)
			{
				basic.SetNewState(false);
			}
			else
			{
				continue;
			}

			if (!_noticeIndexList.Contains(index))
			{
				_noticeIndexList.Add(index);
			}
		}
	}
	//공지사항 확인 여부 설정
	public static void CheckConfirmedNotice(NoticeBasic _basic)
	{
		if (_basic.IsNew() == false)
		{
			return;
		}
				
		_basic.SetNewState(false);
		
		// Saving happens only when the index is newly added.
		if (_noticeIndexList.Contains(_basic._index))
		{
			return;
		}

		_noticeIndexList.Add(_basic._index);
		
		SaveNoticePlayerPrefs();
	}
	//player pref 저장
	public static void SaveNoticePlayerPrefs()
	{
		string divider = ",";

		string value = string.Empty;
		// Example: indices 3 and 7 save as "3,7,"; the trailing comma leaves an empty entry that
		// loading skips.
		for(int i = 0; i < _noticeIndexList.Count; ++i)
		{
			value += _noticeIndexList[i].ToString() + divider;
		}

		PlayerPrefs.SetString(UserDataManager.UserData.GetUserIndex().ToString() + "_noticeIndexList", value);
		PlayerPrefs.Save();
	}

	public static NoticeBasic GetNoticeBasic(uint _index)
	{
		for (int i = 0, max = _noticeBasicList.Count; i < max; ++i)
		{
			if (_noticeBasicList[i]._index == _index)
			{
				return _noticeBasicList[i];
			}
		}
		return null;
	}
}
