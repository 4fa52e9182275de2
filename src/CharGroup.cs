/*
 * Character groups read from XML, plus the static cache that loads them. After loading,
 * SetInitalize runs each group's Initalize, which fills localized names and drops characters meant
 * for another region. It then removes groups left empty. CharGroupData hands out the resulting
 * list and finds one default character by group index and name code.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

public class CharGroupBasic
{
	public int _groupIndex;

	public int _groupTitleTextCode;

	[NonSerialized]
	public string _groupTypeName = string.Empty;

	public int _groupDescriptionCode;

	[NonSerialized]
	public string _groupDescription = string.Empty;

	[XmlElement(Type = typeof(CharGroup))]
	public List<CharGroup> _charGroupList;

	public void Initalize()
	{
		_groupTypeName = LocalTextData.GetLocalText(_groupTitleTextCode);
		_groupDescription = LocalTextData.GetLocalText(_groupDescriptionCode);
		// An entry with display region 0 is kept for every region; any other value survives only
		// when it equals the selected region.
		_charGroupList.RemoveAll((CharGroup r) => r._displayRegion != 0 && r._displayRegion != AppLocaleData.GetSelectRegion());
		for (int i = 0; i < _charGroupList.Count; i++)
		{
			_charGroupList[i].Initalize();
		}
	}
}
public class CharGroup
{
	public string _npcPrefeb;

	public string _npcPrefebR;

	public string _illustItemIcon;

	public int _npcNameCode;

	[NonSerialized]
	public string _npcName = string.Empty;

	public int _npcHelpTextCode;

	[NonSerialized]
	public string _npcHelpText = string.Empty;

	public int _displayRegion;

	public int _charCode;

	/// <summary>
	/// Text is fetched only while the cached string is null or empty, so repeated calls skip the
	/// lookups.
	/// </summary>
	public void Initalize()
	{
		if (string.IsNullOrEmpty(_npcName))
		{
			_npcName = StoryData.GetStroyTalkDataListText(_npcNameCode);
		}
		if (string.IsNullOrEmpty(_npcHelpText))
		{
			_npcHelpText = StoryData.GetStroyDataListText(_npcHelpTextCode);
		}
	}
}
public class CharGroupBasicList
{
	[XmlElement(Type = typeof(CharGroupBasic))]
	public List<CharGroupBasic> _itemList;

	public void SetInitalize()
	{
		for (int i = 0; i < _itemList.Count; i++)
		{
			_itemList[i].Initalize();
		}
		// Runs after the loop because Initalize is what removes region-filtered characters; a
		// group emptied by that filter is dropped here.
		_itemList.RemoveAll((CharGroupBasic r) => r._charGroupList.Count == 0);
	}
}
public static class CharGroupData
{
	private static CharGroupBasicList _charGroupbasicList;

	private static readonly int _defaultCharIndex = 2;

	private static readonly int _defaultCharNameCode = 777;

	public static void ReGameInit()
	{
		_charGroupbasicList = null;
	}

	private static void LoadXML()
	{
		if (_charGroupbasicList == null)
		{
			_charGroupbasicList = XmlManager.LoadXML("CharGroupBasicList", typeof(CharGroupBasicList)) as CharGroupBasicList;
			_charGroupbasicList.SetInitalize();
		}
	}

	public static List<CharGroupBasic> GetCharGroupbasicList()
	{
		LoadXML();
		return _charGroupbasicList._itemList;
	}

	/// <summary>
	/// Returns the first character whose name code is _defaultCharNameCode within a group whose
	/// index is _defaultCharIndex, or null if there is none.
	/// </summary>
	public static CharGroup GetCharGroupByDefaultChar()
	{
		LoadXML();
		for (int i = 0; i < _charGroupbasicList._itemList.Count; i++)
		{
			if (_charGroupbasicList._itemList[i]._groupIndex == _defaultCharIndex)
			{
				List<CharGroup> charGroupList = _charGroupbasicList._itemList[i]._charGroupList;
				for (int j = 0; j < charGroupList.Count; j++)
				{
					if (charGroupList[j]._npcNameCode == _defaultCharNameCode)
					{
						return charGroupList[j];
					}
				}
			}
		}
		return null;
	}
}
