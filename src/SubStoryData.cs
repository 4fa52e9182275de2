/*
 * Loads the two side-story tables lazily, finds rows in them by index, character code or title
 * code, and keeps an in-memory table of new marks keyed by character unique code. CompleteSubStory
 * adds marks, RemoveStory drops them, and the IsNewSubStory overloads read them. Each change
 * rewrites the whole table to PlayerPrefs. LoadPlayerPrefs replaces the table in memory and needs
 * the current user known first. ReGameInit drops both tables and the marks, so the next lookup
 * reloads the XML.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Side story tables and the "new" marks of side stories. A side story becomes new when the last
/// of its characters is collected; the marks are kept per user in PlayerPrefs as "unique:index"
/// pairs separated by '*'.
/// </summary>
public static class SubStoryData
{
	private static SubStoryDataBasicList _subStoryDataBasicList = null;
	private static CharSubStoryBasicList _charSubStoryBasicList = null;
	/// <summary>
	/// Maps a character unique code to its side story indexes; AddNewStory keeps each index only
	/// once per code.
	/// </summary>
	private static Dictionary<int, List<int>> _newStoryTable = new Dictionary<int, List<int>>();

	public static void ReGameInit()
	{
		_subStoryDataBasicList = null;
		_charSubStoryBasicList = null;
		_newStoryTable.Clear();
	}

	/// <summary>
	/// Each table is loaded and Init'd once, until ReGameInit sets it back to null.
	/// </summary>
	private static void LoadXML()
	{
		if (_subStoryDataBasicList == null)
		{
			_subStoryDataBasicList = XmlManager.LoadXML("SubStoryDataBasicList", typeof(SubStoryDataBasicList)) as SubStoryDataBasicList;
			_subStoryDataBasicList.Init();
		}

		if (_charSubStoryBasicList == null)
		{
			_charSubStoryBasicList = XmlManager.LoadXML("CharSubStoryBasicList", typeof(CharSubStoryBasicList)) as CharSubStoryBasicList;
			_charSubStoryBasicList.Init();
		}
	}

	private static string GetPrefsKey()
	{
		// The user index in the key gives each user on the device separate marks.
		return "_newSubStory" + UserDataManager.UserData.GetUserIndex();
	}

	public static void LoadPlayerPrefs()
	{
		_newStoryTable.Clear();

		string _data = PlayerPrefs.GetString(GetPrefsKey());
		if (string.IsNullOrEmpty(_data))
			return;

		string[] _pairs = _data.Split('*');
		for (int i = 0; i < _pairs.Length; i++)
		{
			string[] _values = _pairs[i].Split(':');
			int _unique, _index;
			// A pair that is not two integers, such as "12:x" or "5", is skipped and the rest
			// still load.
			if (_values.Length == 2 && int.TryParse(_values[0], out _unique) && int.TryParse(_values[1], out _index))
				AddNewStory(_unique, _index);
		}
	}

	private static void SavePlayerPrefs()
	{
		StringBuilder _sb = new StringBuilder();
		foreach (KeyValuePair<int, List<int>> _pair in _newStoryTable)
		{
			for (int i = 0; i < _pair.Value.Count; i++)
			{
				// '*' goes only between pairs, so {7: [3, 4]} saves as "7:3*7:4". An empty table
				// saves an empty string, which LoadPlayerPrefs reads as no marks.
				if (_sb.Length > 0)
					_sb.Append('*');
				_sb.Append(_pair.Key).Append(':').Append(_pair.Value[i]);
			}
		}

		PlayerPrefs.SetString(GetPrefsKey(), _sb.ToString());
		PlayerPrefs.Save();
	}

	private static void AddNewStory(int _uniqueCode, int _index)
	{
		List<int> _list;
		if (_newStoryTable.TryGetValue(_uniqueCode, out _list) == false)
		{
			_list = new List<int>();
			_newStoryTable.Add(_uniqueCode, _list);
		}

		if (_list.Contains(_index) == false)
			_list.Add(_index);
	}

	public static SubStoryDataBasic GetSubStoryDataBasic(int _index)
	{
		LoadXML();
		return _subStoryDataBasicList._itemList.Find(x => x._index == _index);
	}

	public static CharSubStoryBasic GetCharSubStoryBasic(int _uniqueCode)
	{
		LoadXML();
		return _charSubStoryBasicList._itemList.Find(x => x._charUniqueCode == _uniqueCode);
	}

	public static CharSubStoryBasic GetCharSubStoryBasicByTitleCode(int _titleCode)
	{
		LoadXML();
		return _charSubStoryBasicList._itemList.Find(x => x._titleCode == _titleCode);
	}

	/// <summary>
	/// Called for a newly got character before it enters the collection. Each side story of the
	/// character whose other characters are all collected is marked new for its first character.
	/// </summary>
	public static void CompleteSubStory(int _uniqueCode)
	{
		// A character already collected returns here, so a duplicate marks nothing again.
		if (CharInvenManager.IsCollection(_uniqueCode))
			return;

		CharSubStoryBasic _charSubStoryBasic = GetCharSubStoryBasic(_uniqueCode);
		if (_charSubStoryBasic == null)
			return;

		// Copied so that AddRange leaves the basic's own list unchanged.
		List<int> _storyList = new List<int>(_charSubStoryBasic.GetMySubStoryList());
		_storyList.AddRange(_charSubStoryBasic.GetInclueSubStoryList());

		bool _isChange = false;
		for (int i = 0; i < _storyList.Count; i++)
		{
			SubStoryDataBasic _basic = GetSubStoryDataBasic(_storyList[i]);
			if (_basic == null || _basic.GetStoryCharList().Count == 0)
				continue;

			bool _isActive = true;
			List<int> _charList = _basic.GetStoryCharList();
			for (int j = 0; j < _charList.Count; j++)
			{
				// A list entry divided by 10 is the unique code, for example 12345 gives 1234. The
				// character being added counts as collected though it is not yet.
				int _code = _charList[j] / 10;
				if (_code != _uniqueCode && CharInvenManager.IsCollection(_code) == false)
				{
					_isActive = false;
					break;
				}
			}

			if (_isActive)
			{
				// The mark is filed under the story's first listed character, which need not be
				// _uniqueCode.
				AddNewStory(_charList[0] / 10, _basic._index);
				_isChange = true;
			}
		}

		if (_isChange)
			SavePlayerPrefs();
	}

	public static void RemoveStory(int _uniqueCode, int _index)
	{
		List<int> _list;
		// Nothing is saved when no such mark exists.
		if (_newStoryTable.TryGetValue(_uniqueCode, out _list) == false || _list.Remove(_index) == false)
			return;

		// Dropping the emptied list keeps both IsNewSubStory() and IsNewSubStory(code) false once
		// a code has no marks.
		if (_list.Count == 0)
			_newStoryTable.Remove(_uniqueCode);

		SavePlayerPrefs();
	}

	public static bool IsNewSubStory()
	{
		return _newStoryTable.Count > 0;
	}

	public static bool IsNewSubStory(int _uniqueCode)
	{
		return _newStoryTable.ContainsKey(_uniqueCode);
	}

	public static bool IsNewSubStory(int _uniqueCode, int _index)
	{
		List<int> _list;
		return _newStoryTable.TryGetValue(_uniqueCode, out _list) && _list.Contains(_index);
	}
}
