/*
 * Holds shop configuration read by XmlSerializer and builds runtime lists from it. After
 * deserialization, SetListData must be called. It turns the text-code lists into localized strings
 * and the '*'-separated entries of _tabUseGoodsType into TabUseGoods objects; until then those
 * lists may be null. The getters then return per-slot unlock goods and a special tab icon chosen
 * for the region from AppLocaleData.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

public class SlotOpenGoods
{
	public int _type;

	public int _code;

	public int _count;
}

public class GoodsDataBasicList
{
	[XmlElement(Type = typeof(int))]
	public List<int> _tabTitleListCode;

	[XmlElement(Type = typeof(string))]
	public List<string> _tabUseGoodsType;

	[XmlElement(Type = typeof(int))]
	public List<int> _tabMentListCode;

	[XmlElement(Type = typeof(int))]
	public List<int> _tutorialGroupCode;

	[XmlElement(Type = typeof(int))]
	public List<int> _tabInfoListCode;

	[XmlElement(Type = typeof(int))]
	public List<int> _shopTabTypeList;

	[XmlElement(Type = typeof(string))]
	public List<string> _tabNpcList;

	[XmlElement(Type = typeof(string))]
	public List<string> _tabBackgroundList;

	public int _movementGoodsIndex;

	public int _duelSwordGoodsIndex;

	public int _newStarDuelSwordGoodsIndex;

	public int _movementChargeCount;

	[XmlElement(Type = typeof(string))]
	public List<string> _tabIconList;

	public int _salesManNameCode;

	public string _salesManIcon = "none";

	public int _salesManMentCode;

	[XmlElement(Type = typeof(string))]
	public List<string> _specialTabIconAdd;

	public int _refreshGold;

	public int _tavernGoodsCount;

	[XmlElement(Type = typeof(SlotOpenGoods))]
	public List<SlotOpenGoods> _slotOpenList;

	public int _defaultOpen;

	public int _refreshType;

	public int _refreshCode;

	public int _refreshCount;

	public int _refreshSeconds;

	[XmlElement(Type = typeof(GoodsDataBasic))]
	public List<GoodsDataBasic> _itemList;

	/// <summary>
	/// Filled by SetListData, index for index with _tabTitleListCode; _tabMentList and _tabInfoList
	/// follow the same pattern with their own code lists.
	/// </summary>
	public List<string> _tabTitleList;

	public List<string> _tabMentList;

	private List<TabUseGoods> _tabuseGoodsList;

	public List<string> _tabInfoList;

	public int _defaultTutorial = 1;

	public string _specialTabIcon = "bt_inventory";

	public int _nextGoodsSaleSeconds = -1;

	/// <summary>
	/// Existing text lists are cleared rather than replaced, so a repeated call does not duplicate
	/// entries. Every code list and _tabUseGoodsType must be non-null, or reading Count throws.
	/// </summary>
	public void SetListData()
	{
		if (this._tabTitleList != null)
		{
			this._tabTitleList.Clear();
		}
		else
		{
			this._tabTitleList = new List<string>();
		}
		for (int i = 0; i < this._tabTitleListCode.Count; i++)
		{
			this._tabTitleList.Add(LocalTextData.GetLocalText(this._tabTitleListCode[i]));
		}
		if (this._tabMentList != null)
		{
			this._tabMentList.Clear();
		}
		else
		{
			this._tabMentList = new List<string>();
		}
		for (int j = 0; j < this._tabMentListCode.Count; j++)
		{
			this._tabMentList.Add(LocalTextData.GetLocalText(this._tabMentListCode[j]));
		}
		// Unlike the text lists, this one is rebuilt as a new list on each call.
		this._tabuseGoodsList = new List<TabUseGoods>();
		for (int k = 0; k < this._tabUseGoodsType.Count; k++)
		{
			this._tabuseGoodsList.Add(new TabUseGoods(this._tabUseGoodsType[k].Split(new char[]
			{
				'*'
			})));
		}
		if (this._tabInfoList != null)
		{
			this._tabInfoList.Clear();
		}
		else
		{
			this._tabInfoList = new List<string>();
		}
		for (int l = 0; l < this._tabInfoListCode.Count; l++)
		{
			this._tabInfoList.Add(LocalTextData.GetLocalText(this._tabInfoListCode[l]));
		}
	}

	public List<TabUseGoods> GetTabUseGoodsList()
	{
		return this._tabuseGoodsList;
	}

	public SlotOpenGoods GetSlotOpenGoods(int _openSlotIndex)
	{
		// Returns null when the list is empty or the index is past the end; with 3 entries, index
		// 3 gives null.
		return (this._slotOpenList.Count <= 0 || _openSlotIndex >= this._slotOpenList.Count) ? null : this._slotOpenList[_openSlotIndex];
	}

	/// <summary>
	/// Entries look like "icon#region"; "bt_a#100" returns "bt_a" when GetSelectRegion returns 100.
	/// The first match wins, and null means no entry fits.
	/// </summary>
	public string GetSpecialTabIconAdd()
	{
		int i = 0;
		int count = this._specialTabIconAdd.Count;
		while (i < count)
		{
			if (!string.IsNullOrEmpty(this._specialTabIconAdd[i]) && this._specialTabIconAdd[i] != "none")
			{
				string[] iconParts = this._specialTabIconAdd[i].Split(new char[]
				{
					'#'
				});
				// Entries without a '#' part are skipped; a region part that is not a number makes
				// int.Parse throw.
				if (iconParts.Length > 1 && int.Parse(iconParts[1]) == AppLocaleData.GetSelectRegion())
				{
					return iconParts[0];
				}
			}
			i++;
		}
		return null;
	}
}
