/*
 * Loads the skill dictionary list from XML, names each entry after its buff's tooltip, sorts tabs
 * and entries by name, and serves them through static getters. SkillDictionaryContain is the
 * window that drives the tab grid, the item grid and the character list window, using SendMessage
 * only. Every static getter calls LoadXML first. The first access loads, names and sorts the list,
 * and later accesses reuse that cached list until ReGameInit clears it. Tab clicks come back
 * through SelectGroupType, which looks up the tab's first entry by its link code.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

#region public class SkillDictionaryBasicList 
////////////////////////////////////////////////////////////////////////////////////
//
// SkillDictionaryBasicList
// 스킬 도감 주기본 정보
//
////////////////////////////////////////////////////////////////////////////////////
public class SkillDictionaryBasicList
{
	[System.Xml.Serialization.XmlElementAttribute(typeof(int))]
	public List<int>									_tabNameCode;
	[System.Xml.Serialization.XmlElementAttribute(typeof(SkillDictionaryBasic))]
	public List<SkillDictionaryBasic> 					_itemList;
	/// <summary>
	/// Not read from XML: it starts empty and SetName appends to it. LoadXML only calls SetName on
	/// a freshly loaded instance, so it is filled once per load.
	/// </summary>
	[NonSerialized]
	private List<SkillDictionaryTabName> 				_skillDictionaryTabName					= new List<SkillDictionaryTabName>(); 

	/// <summary>
	/// Each entry's _buffName comes from the tooltip of its buff's _toolTipCode1. An entry whose
	/// buff or tooltip is not found gets "none", so every entry has a name before Sort compares
	/// names.
	/// </summary>
	public void SetName() 
	{
		for(int i = 0, count = _tabNameCode.Count; i < count; ++i) {
			_skillDictionaryTabName.Add(new SkillDictionaryTabName(_tabNameCode[i]));
		}
		for(int i = 0, count = _itemList.Count; i < count; ++i) {
			BuffBasic bBasic = _itemList[i].GetBuffBasic();
			if(bBasic != null) {
				SkillTooltipDataBasic sBasic = BuffInfoData.GetSkillTooltipDataBasic(bBasic._toolTipCode1);
				if(sBasic != null) {
					_itemList[i]._buffName = sBasic._name;
				} else {
					_itemList[i]._buffName = "none";
				}
			} else {
				_itemList[i]._buffName = "none";
			}
		}
	}

	/// <summary>
	/// Must run after SetName, since entries are ordered by the _buffName values SetName assigns.
	/// Tabs are ordered by _tabName with string.CompareTo, so tab index 0 is the first tab in that
	/// order.
	/// </summary>
	public void Sort()
	{
		_skillDictionaryTabName.Sort(delegate(SkillDictionaryTabName r1, SkillDictionaryTabName r2)  {
			return r1._tabName.CompareTo(r2._tabName);
		});
		_itemList.Sort(delegate(SkillDictionaryBasic r1, SkillDictionaryBasic r2) {
			return r1._buffName.CompareTo(r2._buffName);
		});
	}

	public List<SkillDictionaryTabName> GetSkillDictionaryTabName() {
		return _skillDictionaryTabName;
	}
}
#endregion
#region public class SkillDictionaryBasicData
public class SkillDictionaryBasicData
{
    // 데이터 저장하는 컨테이너
    private static SkillDictionaryBasicList	_skillDictionaryBasicList;

    /// <summary>
    /// The next getter call reloads, renames and re-sorts the list from XML.
    /// </summary>
    public static void ReGameInit()
    {
		_skillDictionaryBasicList = null;
	}

    private static void LoadXML()
    {
        if (_skillDictionaryBasicList == null) {
	        _skillDictionaryBasicList = XmlManager.LoadXML("SkillDictionaryBasicList", typeof(SkillDictionaryBasicList)) as SkillDictionaryBasicList;
			_skillDictionaryBasicList.SetName();
			_skillDictionaryBasicList.Sort();
        }
    }

	public static List<SkillDictionaryTabName> GetSkillDictionaryTabNameList() {
		LoadXML();
		return _skillDictionaryBasicList.GetSkillDictionaryTabName();
	}
 
	public static List<SkillDictionaryBasic> GetSkillDictionaryBasicList() {
		LoadXML();
		return _skillDictionaryBasicList._itemList;
	}

	public static int GetSkillDictionaryBasicTabNameCode(int _index) {
		LoadXML();
		// An index at or past the tab count returns -1; for example, with 3 tabs, index 3 gives
		// -1. Tab rows treat -1 as no tab assigned.
		if(_skillDictionaryBasicList.GetSkillDictionaryTabName().Count <= _index) {
			return -1;
		}
		return _skillDictionaryBasicList.GetSkillDictionaryTabName()[_index]._tabNameCode;
	}

	public static string GetSkillDictionaryBasicTabName(int _index) {
		LoadXML();
		if(_skillDictionaryBasicList.GetSkillDictionaryTabName().Count <= _index) {
			GameUtil.Log("GetSkillDictionaryBasicTabName _index is null : " + _index);
			return string.Empty;
		}
		return _skillDictionaryBasicList.GetSkillDictionaryTabName()[_index]._tabName;
	}
};
#endregion

/// <summary>
/// Scene objects are assigned in the inspector, and every call to them is a SendMessage, so the
/// receiving method names must match exactly.
/// </summary>
public class SkillDictionaryContain : MonoBehaviour
{
	public GameObject _objectGroupGridPanel;
	public GameObject _objectGroupGridList;
	public GameObject _objectSkillDictionaryGroupGridPanel;
	public GameObject _objectSkillDictionaryItemGridList;
	public GameObject _objectUseCharList;

	private SkillDictionaryBasic 						_skillDictionaryBaisc;

	private void OnDisable() 
	{
		_objectGroupGridPanel.SetActive(false);
		_objectSkillDictionaryGroupGridPanel.SetActive(false);
	}

	private void SelectWindow() 
	{
		// The first tab in sorted order becomes the initial selection.
		int tabNameCode = SkillDictionaryBasicData.GetSkillDictionaryTabNameList()[0]._tabNameCode;

		SelectGroupType(tabNameCode);

		_objectGroupGridPanel.SetActive(true);
		_objectGroupGridList.SendMessage("InitializeGroupList", tabNameCode);
		_objectSkillDictionaryGroupGridPanel.SetActive(true);
		_objectSkillDictionaryItemGridList.SendMessage("InitializeItemList", tabNameCode);
	}

	private void UnSelectWindow()
	{
		_objectGroupGridPanel.SetActive(false);
		_objectSkillDictionaryGroupGridPanel.SetActive(false);
	}

	/// <summary>
	/// List.Find returns the first entry whose _tabNameCodeLink equals the tab code, or null.
	/// </summary>
	private void SelectGroupType(int _groupType) 
	{
		_skillDictionaryBaisc = SkillDictionaryBasicData.GetSkillDictionaryBasicList().Find(
			delegate (SkillDictionaryBasic r) {
				return r._tabNameCodeLink == _groupType;
			}
		);

		// A tab with no entry hides the item panel and does not rebuild the item list.
		if(_skillDictionaryBaisc == null) {
			_objectSkillDictionaryGroupGridPanel.SetActive(false);
			return;
		}

		_objectSkillDictionaryGroupGridPanel.SetActive(true);
		_objectSkillDictionaryItemGridList.SendMessage("InitializeItemList", _groupType);
	}

	private void OpenUseCharWindow(SkillDictionaryBasic _basic) 
	{
		string buffName = _basic._buffName;
		// Every "@" in local text 6737 becomes the buff name and every "#" the number of character
		// codes. For example, a buff named Guard with 3 codes puts Guard for @ and 3 for #.
		string titleName = LocalTextData.GetLocalText(6737).Replace("@",buffName).Replace("#", _basic._charCodeList.Count.ToString());

		_objectUseCharList.SetActive(true);
		_objectUseCharList.SendMessage("SetTitleNameCode", titleName);
		_objectUseCharList.SendMessage("Initialized", _basic._charCodeList);
	}

	// 스케일 축소 플이벤트
	private void OnMoveScreenOut() 
	{
		// Scale events are passed on only while the character list window is active in the
		// hierarchy.
		if(_objectUseCharList.activeInHierarchy) {
			_objectUseCharList.SendMessage("MoveScreenOut");
		}
	}

	// 스케일 확대 플이벤트
	private void OnMoveScreenIn() 
	{
		if(_objectUseCharList.activeInHierarchy) {
			_objectUseCharList.SendMessage("MoveScreenIn");
		}
	}
}
