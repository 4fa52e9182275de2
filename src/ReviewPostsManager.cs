/*
 * Holds received review posts and keeps client-side caches of them. ReviewPostsBasic stores one
 * post and works out its current age from the age it arrived with plus the time elapsed locally.
 * ReviewPostsManager keeps the user's own posts under a "type_code" key, the posts the user has
 * pushed as best, and a save cache per main code, sub code and tab that expires after an hour.
 * SelectReviewSavePostsDic pages through that save cache, starting after a given post index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ReviewPostsBasic
{
	private uint _userIndex;
	private bool _isBest;
	
	private int _main;
	private int _sub;
	private uint _index;
	private string _userId;
	private short _userLevel;
	private int _magicValue;
	private string _document;
	private long _writeSec;
	/// <summary>
	/// Local ticks at construction, which GetWriteSec uses to age _writeSec.
	/// </summary>
	private long _secondsTicks;

	public ReviewPostsBasic(uint _uindex, int _mainCode, int _subCode, uint _postsIndex, string _postsWriterId, short _postWriterLevel, int _postMagicValue, string _postsdocument, bool _isBestPosts, long _sec)
	{
		_userIndex = _uindex;
		_main = _mainCode;
		_sub = _subCode;
		_index = _postsIndex;
		_userId = _postsWriterId;
		_userLevel = _postWriterLevel;
		_magicValue = _postMagicValue;
		_document = _postsdocument;
		_isBest = _isBestPosts;
		_writeSec = _sec;
		_secondsTicks = System.DateTime.Now.Ticks;
	}

	public uint GetUserIndex(){ return _userIndex;}
	public bool IsBest(){ return _isBest;}
	public bool IsOwner(){ return _userIndex ==  UserDataManager.UserData.GetUserIndex();}
	
	public int GetMainCode(){return _main;}
	public int GetSubCode(){return _sub;}
	public uint GetPostsIndex(){return _index;}
	public string GetUserId(){return _userId;}
	public short GetUserLevel(){return _userLevel;}
	public int GetMagicValue(){return _magicValue;}
	public void AddThanksCount(){_magicValue++;}
	public string GetDocument(){return _document;}
	/// <summary>
	/// _writeSec plus the whole seconds elapsed since construction: 100 received 30 seconds ago
	/// gives 130.
	/// </summary>
	public long GetWriteSec(){	return _writeSec + (System.DateTime.Now.Ticks - _secondsTicks)/ 10000000;}
}

/// <summary>
/// _saveCurrentTicks takes part in the struct's default equality, so keys with equal codes made at
/// different times are not equal; the manager therefore finds entries by scanning and comparing the
/// three public fields.
/// </summary>
public struct ReviewPostsSaveKey
{
	public int _mainCode;
	public int _subCode;
	public int _tabType;
	private long _saveCurrentTicks;
	public ReviewPostsSaveKey(int _main, int _sub, int _tab)
	{
		_mainCode = _main;
		_subCode = _sub;
		_tabType = _tab;
		_saveCurrentTicks = System.DateTime.Now.Ticks;
	}

	public bool IsDeleteTime()
	{
		int sec = (int)((System.DateTime.Now.Ticks - _saveCurrentTicks) / 10000000);

		if (sec > 3600) // 3600 == 1시간
			return true;
		
		return false;
	}
}

public static class ReviewPostsManager
{
	public static void ReGameInit()
	{
		_myReviewPostsDic.Clear();
		_pushBestPostsList.Clear();
	}

	/// <summary>
	/// For example, 3 and 15 give "3_15".
	/// </summary>
	public static string CreateKey(int _type, int _code)
	{
		return _type.ToString() + "_" + _code.ToString();
	}

	#region MyReviewPostsDic
	static List<string> _pushBestPostsList = new List<string>();
	static Dictionary<string, List<ReviewPostsBasic>> _myReviewPostsDic = new Dictionary<string, List<ReviewPostsBasic>>();
	
	public static bool IsMyPostsKey(int _type, int _code)
	{
		string key = CreateKey(_type, _code);

		return _myReviewPostsDic.ContainsKey(key);
	}

	/// <summary>
	/// Never returns null: a missing key gets a new empty list, and the stored list itself is
	/// returned, so changes to it change the cache.
	/// </summary>
	public static List<ReviewPostsBasic> GetMyReviewPostsListByTypeAndUniCode(int _type, int _code)
	{
		string key = CreateKey(_type, _code);

		if(_myReviewPostsDic.ContainsKey(key) == true)
		{
			return _myReviewPostsDic[key];
		}
		else
		{
			_myReviewPostsDic.Add(key, new List<ReviewPostsBasic>());
			return _myReviewPostsDic[key];
		}
	}

	/// <summary>
	/// A post with the same posts index is replaced in place; a new post goes to the front, whereas
	/// AddMyReviewPostsDic appends at the end.
	/// </summary>
	public static void InsertMyReviewPostsDic(int _type, int _code, ReviewPostsBasic _basic)
	{
		string key = CreateKey(_type, _code);

		if(_myReviewPostsDic.ContainsKey(key) == false)
		{
			_myReviewPostsDic.Add(key, new List<ReviewPostsBasic>());
		}

		int count = _myReviewPostsDic[key].Count;

		for(int i = 0 ; i < count; ++i)
		{
			if(_myReviewPostsDic[key][i].GetPostsIndex() == _basic.GetPostsIndex())
			{
				_myReviewPostsDic[key][i] = _basic;
				return;
			}
		}

		_myReviewPostsDic[key].Insert(0,_basic);
	}

	public static void AddMyReviewPostsDic(int _type, int _code, ReviewPostsBasic _basic)
	{
		string key = CreateKey(_type, _code);

		if(_myReviewPostsDic.ContainsKey(key) == false)
		{
			_myReviewPostsDic.Add(key, new List<ReviewPostsBasic>());
		}

		int count = _myReviewPostsDic[key].Count;

		for(int i = 0 ; i < count; ++i)
		{
			if(_myReviewPostsDic[key][i].GetPostsIndex() == _basic.GetPostsIndex())
			{
				_myReviewPostsDic[key][i] = _basic;
				return;
			}
		}

		_myReviewPostsDic[key].Add(_basic);
	}

	/// <summary>
	/// Only the first post with that index is removed; the break matters because the list shrinks
	/// while count stays fixed.
	/// </summary>
	public static void RemoveMyPostDic(int _type, int _code, uint _postsIndex)
	{
		string key = CreateKey(_type, _code);

		if(_myReviewPostsDic.ContainsKey(key) == true)
		{
			int count = _myReviewPostsDic[key].Count;

			for(int i = 0; i < count; ++i)
			{
				if(_myReviewPostsDic[key][i].GetPostsIndex() == _postsIndex)
				{
					_myReviewPostsDic[key].Remove(_myReviewPostsDic[key][i]);
					break;
				}
			}
		}
	}

	/// <summary>
	/// The key adds the posts index to CreateKey's form, e.g. "3_15_42"; InsertPushBestPosts stores
	/// each key once.
	/// </summary>
	public static bool IsPushBestPosts(int _type, int _code, uint _postsIndex)
	{
		string key = _type.ToString() + "_" + _code.ToString() + "_" + _postsIndex.ToString();

		return _pushBestPostsList.Contains(key);
	}

	public static void InsertPushBestPosts(int _type, int _code, uint _postsIndex)
	{
		string key = _type.ToString() + "_" + _code.ToString() + "_" + _postsIndex.ToString();

		if(_pushBestPostsList.Contains(key) == false)
			_pushBestPostsList.Add(key);
	}
	#endregion
	
	#region SaveReviewPostsDic
	static Dictionary<ReviewPostsSaveKey, List<ReviewPostsBasic>> _saveReviewPostsDic = new Dictionary<ReviewPostsSaveKey, List<ReviewPostsBasic>>();

	/// <summary>
	/// Best posts are never cached. If the matching key is more than an hour old, its list is
	/// emptied before use; a missing list gets a new key stamped with the current time. A post with
	/// a known posts index replaces the stored one; otherwise it is appended.
	/// </summary>
	public static void InsertReviewSavePostsDic(int _tabType, ReviewPostsBasic _basic)
	{
		if(_basic.IsBest() == true) { return;}
		List<ReviewPostsBasic> _contentList = null;

		var picker = _saveReviewPostsDic.GetEnumerator();
	    while(true == picker.MoveNext())
		{
			ReviewPostsSaveKey _key;
			var pair = picker.Current;
			_key = pair.Key;

			if(_key._tabType != _tabType) 
				continue;

			if(_key._mainCode != _basic.GetMainCode())
				continue;

			if(_key._subCode != _basic.GetSubCode())
				continue;

			_contentList = picker.Current.Value;
			if(_key.IsDeleteTime() == true)
			{
				_contentList.Clear();
			}
			break;
		}


		if(_contentList == null)
		{
			_contentList = new List<ReviewPostsBasic>();
			_saveReviewPostsDic.Add(new ReviewPostsSaveKey(_basic.GetMainCode(), _basic.GetSubCode(), _tabType), _contentList);
		}

		//순서를 역으로 넣기에 업데이트 인지를 빠르게 확인을 위해
		for(int i = 0, count =_contentList.Count;  i < count ; ++i)
		{
			if(_contentList[i].GetPostsIndex() == _basic.GetPostsIndex())
			{
				_contentList[i] = _basic;
				return;
			}
		}
		_contentList.Add(_basic);
	}

	public static bool SelectReviewSavePostsDic(ReviewPostsListData _reviewPostsListData)
	{
		if(_reviewPostsListData.GetReviewPostsTabType() == 1) // === 베스트 게시물 이라면 리턴
			return false;

		List<ReviewPostsBasic> _contentList = null;

		var picker = _saveReviewPostsDic.GetEnumerator();
	    while(true == picker.MoveNext())
		{
			ReviewPostsSaveKey _key;
			var pair = picker.Current;
			_key = pair.Key;

			if(_key._mainCode != _reviewPostsListData.GetMainCode()) continue;
			if(_key._subCode != _reviewPostsListData.GetSubCode()) continue;
			if(_key._tabType != _reviewPostsListData.GetReviewPostsTabType()) continue;

			_contentList = picker.Current.Value;
			break;
		}

		if(_contentList == null)
		{
			return false;
		}

		// Sorts the stored list in place, highest posts index first.
		_contentList.Sort((x, y) => {return y.GetPostsIndex().CompareTo(x.GetPostsIndex());});

		int myPostsCount = 0;

		bool isFindLastPosts = false;
		// Only posts after the one matching this index are copied out: stored 50, 48, 45, 40 with
		// last index 48 adds 45 and 40, so myPostsCount is 2. If the index is absent, nothing is
		// added.
		uint lastPostsIndex = _reviewPostsListData.GetLastIndex();

		//순서를 역으로 넣었으니깎 처음부터 끝까지 보면서 마지막 포스트 넘버 부터 넣으면됨
		for(int i = 0, count =_contentList.Count;  i < count ; ++i)
		{
			if(true == isFindLastPosts)
			{
				myPostsCount++;
				_reviewPostsListData.AddReviewPostsBasicList(_contentList[i]);
			}
			else if(_contentList[i].GetPostsIndex() == lastPostsIndex)
			{
				isFindLastPosts = true;
			}
		}

		//저장되어있는개수가 패킷을 한개 날라 받을수 있는 개수 보다 적을때만 체크를 한다..
		if(myPostsCount >= ChatInfoData.Data._boardTextRequestCount)
			return true;
		else
		{
			// Fewer posts than _boardTextRequestCount return false, although the posts already
			// added stay in _reviewPostsListData.
			return false;
		}
	}
	#endregion
}
