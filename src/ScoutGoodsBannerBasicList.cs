/*
 * Holds scout banner configuration read by XmlSerializer and narrows it to the selected region.
 * Initialize drops banner items meant for other regions. For regions 100, 300 and 400 it also puts
 * that region's main banner list at the front of _mainBannerSet.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class ScoutGoodsBannerBasic
{
	public int _listSortValue;

	public int _goodsTab;

	public string _listBannerSet;

	public string _bigBannerSet;

	public int _popularLimit;

	public int _regionOpen;
}

public class ScoutGoodsBannerBasicList
{
	public float _bannerRotationTime;

	public int _bannerStartHours;

	public int _bannerEndHours;

	[XmlElement(Type = typeof(string))]
	public List<string> _mainBannerSet;

	[XmlElement(Type = typeof(string))]
	public List<string> _mainBannerSet_100;

	[XmlElement(Type = typeof(string))]
	public List<string> _mainBannerSet_300;

	[XmlElement(Type = typeof(string))]
	public List<string> _mainBannerSet_400;

	[XmlElement(Type = typeof(string))]
	public List<string> _tab1BannerSet;

	[XmlElement(Type = typeof(string))]
	public List<string> _tab2BannerSet;

	[XmlElement(Type = typeof(string))]
	public List<string> _tab3BannerSet;

	[XmlElement(Type = typeof(string))]
	public List<string> _tab4BannerSet;

	[XmlElement(Type = typeof(string))]
	public List<string> _tab5BannerSet;

	[XmlElement(Type = typeof(string))]
	public List<string> _tab6BannerSet;

	[XmlElement(Type = typeof(string))]
	public List<string> _tab7BannerSet;

	[XmlElement(Type = typeof(ScoutGoodsBannerBasic))]
	public List<ScoutGoodsBannerBasic> _itemList;

	/// <summary>
	/// A second call would insert the regional banners again, so call this once after
	/// deserialization.
	/// </summary>
	public void Initialize()
	{
		// A _regionOpen of 0 keeps the item in every region; any other value keeps it only when it
		// equals the selected region.
		this._itemList.RemoveAll((ScoutGoodsBannerBasic r) => r._regionOpen != 0 && r._regionOpen != AppLocaleData.GetSelectRegion());
		switch (AppLocaleData.GetSelectRegion())
		{
		case 100:
			// An empty regional list, or one whose first entry is "none", leaves _mainBannerSet
			// unchanged; other regions fall through the switch with no change.
			if (this._mainBannerSet_100.Count <= 0 || this._mainBannerSet_100[0] == "none")
			{
				return;
			}
			this._mainBannerSet.InsertRange(0, this._mainBannerSet_100);
			break;
		case 300:
			if (this._mainBannerSet_300.Count <= 0 || this._mainBannerSet_300[0] == "none")
			{
				return;
			}
			this._mainBannerSet.InsertRange(0, this._mainBannerSet_300);
			break;
		case 400:
			if (this._mainBannerSet_400.Count <= 0 || this._mainBannerSet_400[0] == "none")
			{
				return;
			}
			this._mainBannerSet.InsertRange(0, this._mainBannerSet_400);
			break;
		}
	}
}
