/*
 * Serves a character dictionary from two XML tables that are loaded lazily and cached in static
 * fields until ReGameInit clears them. Every public query first calls LoadXML, which fills
 * whichever cache is null, so callers need no setup order. Loading the character list also picks,
 * once, the first title in title order that is backed by a dictionary entry or a sub-story, and
 * keeps it for the lobby button. Lookups then scan the cached lists linearly by unique code,
 * filter type, title code or reward progress, and consult SubStoryData and CharInvenManager for
 * per-character state.
 */
using System.Collections.Generic;

public static class CharDictionaryData
{
	private static CharDictionaryBasicList _charBasicList;

	private static NewTitleDictionaryBasic _lobbyNewTitleDictionaryBasic;

	private static CharDictionaryRewardBasicList _charDictionaryRewardBasicList;

	/// <summary>
	/// Held only here and reset by ReGameInit; nothing in this class reads it besides the property.
	/// </summary>
	private static CharBasic _storyCharBasic;

	public static CharBasic StoryCharBasic
	{
		get
		{
			return _storyCharBasic;
		}
		set
		{
			_storyCharBasic = value;
		}
	}

	/// <summary>
	/// Nulls every cache, StoryCharBasic included, so the next query reloads both XML tables and
	/// recomputes the lobby title.
	/// </summary>
	public static void ReGameInit()
	{
		_charBasicList = null;
		_lobbyNewTitleDictionaryBasic = null;
		_charDictionaryRewardBasicList = null;
		_storyCharBasic = null;
	}

	/// <summary>
	/// Each cache is checked on its own, so only a null table is reloaded. The lobby title is
	/// chosen only while the character list loads; if no title qualifies, it stays null until the
	/// next reload.
	/// </summary>
	private static void LoadXML()
	{
		if (_charBasicList == null)
		{
			_charBasicList = XmlManager.LoadXML("CharDictionaryBasicList", typeof(CharDictionaryBasicList)) as CharDictionaryBasicList;
			_charBasicList.SetCharBasic();
			CharDictionaryBasic dictionarybasic = null;
			// Titles are tried in list order and the loop stops at the first hit. A title
			// qualifies if some dictionary item has its title code, or else if SubStoryData has a
			// sub-story for that title code.
			for (int i = 0; i < _charBasicList._titleList.Count; i++)
			{
				dictionarybasic = _charBasicList._itemList.Find((CharDictionaryBasic x) => x._titleCode == _charBasicList._titleList[i]._titleCode);
				if (dictionarybasic != null)
				{
					_lobbyNewTitleDictionaryBasic = _charBasicList._titleList.Find((NewTitleDictionaryBasic x) => x._titleCode == dictionarybasic._titleCode);
					break;
				}
				CharSubStoryBasic _charSubStoryBasic = SubStoryData.GetCharSubStoryBasicByTitleCode(_charBasicList._titleList[i]._titleCode);
				if (_charSubStoryBasic != null)
				{
					_lobbyNewTitleDictionaryBasic = _charBasicList._titleList.Find((NewTitleDictionaryBasic x) => x._titleCode == _charSubStoryBasic._titleCode);
					break;
				}
			}
		}
		if (_charDictionaryRewardBasicList == null)
		{
			_charDictionaryRewardBasicList = XmlManager.LoadXML("CharDictionaryRewardBasicList", typeof(CharDictionaryRewardBasicList)) as CharDictionaryRewardBasicList;
			_charDictionaryRewardBasicList.Init();
		}
	}

	/// <summary>
	/// Returns the cached list itself, so changes made by callers persist until ReGameInit.
	/// </summary>
	public static List<CharDictionaryBasic> GetCharDictionaryList()
	{
		LoadXML();
		return _charBasicList._itemList;
	}

	public static int GetMaxCharList()
	{
		LoadXML();
		return _charBasicList._itemList.Count;
	}

	/// <summary>
	/// Linear search on each entry's CharBasic unique code. Returns the first match, or logs a
	/// warning and returns null when nothing matches.
	/// </summary>
	public static CharDictionaryBasic GetCharDictionaryBasicByUniqueCode(int _uniqueCode)
	{
		LoadXML();
		if (_charBasicList != null)
		{
			for (int i = 0; i < _charBasicList._itemList.Count; i++)
			{
				if (_charBasicList._itemList[i]._charBasic.GetUniqueCode() == _uniqueCode)
				{
					return _charBasicList._itemList[i];
				}
			}
		}
		GameUtil.LogWarning("CharDictionaryData - GetCharDictionaryBasicByUniqueCode _charBasicList is null");
		return null;
	}

	public static CharDictionaryBasic GetCharDictionaryByFilterType(int _filterType)
	{
		LoadXML();
		for (int i = 0; i < _charBasicList._itemList.Count; i++)
		{
			if (_charBasicList._itemList[i]._filterType == _filterType)
			{
				return _charBasicList._itemList[i];
			}
		}
		return null;
	}

	public static List<NewTitleDictionaryBasic> GetNewCharDictionaryList()
	{
		LoadXML();
		return _charBasicList._titleList;
	}

	/// <summary>
	/// Same title-order scan as LoadXML, narrowed to one tab. A dictionary item must share both the
	/// title code and the filter type. A sub-story counts only if its character, found by unique
	/// code, has that filter type. Returns the first qualifying title, or null.
	/// </summary>
	public static NewTitleDictionaryBasic GetNewTitleDictionayBasic(int _tabNumber)
	{
		LoadXML();
		CharDictionaryBasic dictionarybasic = null;
		CharSubStoryBasic _charSubStoryBasic = null;
		for (int i = 0; i < _charBasicList._titleList.Count; i++)
		{
			dictionarybasic = _charBasicList._itemList.Find((CharDictionaryBasic x) => x._titleCode == _charBasicList._titleList[i]._titleCode && x._filterType == _tabNumber);
			if (dictionarybasic != null)
			{
				return _charBasicList._titleList.Find((NewTitleDictionaryBasic x) => x._titleCode == dictionarybasic._titleCode);
			}
			_charSubStoryBasic = SubStoryData.GetCharSubStoryBasicByTitleCode(_charBasicList._titleList[i]._titleCode);
			if (_charSubStoryBasic != null)
			{
				CharDictionaryBasic charDictionaryBasicByUniqueCode = GetCharDictionaryBasicByUniqueCode(_charSubStoryBasic._charUniqueCode);
				if (charDictionaryBasicByUniqueCode != null && charDictionaryBasicByUniqueCode._filterType == _tabNumber)
				{
					return _charBasicList._titleList.Find((NewTitleDictionaryBasic x) => x._titleCode == _charSubStoryBasic._titleCode);
				}
			}
		}
		return null;
	}

	public static NewTitleDictionaryBasic GetDicinaryItemNewCharLabel(CharDictionaryBasic _dicBasic)
	{
		LoadXML();
		return _charBasicList._titleList.Find((NewTitleDictionaryBasic x) => x._titleCode == _dicBasic._titleCode);
	}

	public static NewTitleDictionaryBasic GetNewTitleDictionaryBasicByTitleCode(int _titleCode)
	{
		LoadXML();
		if (_charBasicList != null)
		{
			return _charBasicList._titleList.Find((NewTitleDictionaryBasic x) => x._titleCode == _titleCode);
		}
		GameUtil.LogWarning("GetNewTitleDictionaryBasicByTitleCode _charBasicList is null");
		return null;
	}

	public static NewTitleDictionaryBasic GetLobbyDictinaryButton()
	{
		LoadXML();
		return _lobbyNewTitleDictionaryBasic;
	}

	public static int GetTotalRewardCount(int _groupCode)
	{
		LoadXML();
		if (_charDictionaryRewardBasicList != null)
		{
			return _charDictionaryRewardBasicList.GetTotalRewardCount(_groupCode);
		}
		GameUtil.LogWarning("GetTotalRewardCount _charDictionaryRewardBasicList is null");
		return 0;
	}

	public static List<CharDictionaryReward> GetRewardList(int _groupCode)
	{
		LoadXML();
		if (_charDictionaryRewardBasicList != null)
		{
			return _charDictionaryRewardBasicList.GetRewardList(_groupCode);
		}
		GameUtil.LogWarning("GetRewardList _charDictionaryRewardBasicList is null");
		return null;
	}

	/// <summary>
	/// The list comes through GetRewardList, which loads the XML. The first entry whose progress
	/// equals the argument is returned; a missing group or progress logs a warning and yields null.
	/// </summary>
	public static CharDictionaryReward GetRewardData(int _groupCode, int _progress)
	{
		List<CharDictionaryReward> rewardList = GetRewardList(_groupCode);
		if (rewardList != null)
		{
			for (int i = 0; i < rewardList.Count; i++)
			{
				if (rewardList[i]._progress == _progress)
				{
					return rewardList[i];
				}
			}
		}
		GameUtil.LogWarning("CharDictionaryData - GetRewardData Not Found Data // GroupCode : " + _groupCode + " Progress : " + _progress);
		return null;
	}

	/// <summary>
	/// True as soon as one item of the filter type reports a collection reward. The code passed on
	/// is the item code divided by ten with integer division, so 1234 becomes 123.
	/// </summary>
	public static bool IsRewardPossibleCharByFilterType(int _filterType)
	{
		LoadXML();
		if (_charBasicList != null)
		{
			for (int i = 0; i < _charBasicList._itemList.Count; i++)
			{
				if (_charBasicList._itemList[i]._filterType == _filterType && CharInvenManager.IsCollectionReward(_charBasicList._itemList[i]._code / 10))
				{
					return true;
				}
			}
			return false;
		}
		GameUtil.LogWarning("CharDictionaryData - IsRewardPossibleCharByFilterType _charBasicList is null");
		return false;
	}

	/// <summary>
	/// Same scan as IsRewardPossibleCharByFilterType, but asks SubStoryData whether the code
	/// divided by ten has a new sub-story.
	/// </summary>
	public static bool IsNewStoryCharByFilterType(int _filterType)
	{
		LoadXML();
		if (_charBasicList != null)
		{
			for (int i = 0; i < _charBasicList._itemList.Count; i++)
			{
				if (_charBasicList._itemList[i]._filterType == _filterType && SubStoryData.IsNewSubStory(_charBasicList._itemList[i]._code / 10))
				{
					return true;
				}
			}
			return false;
		}
		GameUtil.LogWarning("CharDictionaryData - IsNewStoryCharByFilterType _charBasicList is null");
		return false;
	}
}
