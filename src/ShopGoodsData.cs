/*
 * Static store of shop goods tables, loaded lazily through XmlManager. LoadXML fills six fixed
 * tables the first time a getter needs them, and every public getter except the tavern and Sceret
 * ones calls it first. Tavern and Sceret tables are loaded one XML name at a time on demand and
 * cached in dictionaries. Getters pick a table by ShopType and return its lists, entries found by
 * index, or banner settings, with a fallback such as null, 0, -1 or an empty string when no table
 * applies. ReGameInit drops every cache so the next call reloads from XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;


public static class ShopGoodsData
{

    /// <summary>
    /// A null table field means "not loaded yet". The normal table also supplies the movement and
    /// duel sword goods indexes, the movement charge count and the shop tab type list that other
    /// getters read.
    /// </summary>
    private static GoodsDataBasicList _goodsDataBasicList = null;
    private static GoodsDataBasicList _scoutGoodsBasicList = null;
    private static GoodsDataBasicList _hotDealGoodsDataBasicList = null;
    private static GoodsDataBasicList _territoryTradeGoodsDataBasicList = null;
    private static GoodsDataBasicList _soulItemGoodsBasicList = null;
    /// <summary>
    /// Keyed by the XML name, built as "GoodsDataBasicList" plus the caller's index. For example,
    /// index 2 gives "GoodsDataBasicList2", which is a different file from the normal table.
    /// </summary>
    private static Dictionary<string, GoodsDataBasicList> _tavernGoodsList = new Dictionary<string, GoodsDataBasicList>();
    /// <summary>
    /// Same keying and caching as the tavern dictionary, but for the Sceret shop tables.
    /// </summary>
    private static Dictionary<string, GoodsDataBasicList> _sceretGoodsList = new Dictionary<string, GoodsDataBasicList>();

    private static ScoutGoodsBannerBasicList _scoutGoodsBannerList = null;

    /// <summary>
    /// Single entries resolved from the normal table through indexes stored in that table and
    /// cached after the first lookup. A lookup that finds nothing leaves the field null, so the
    /// search runs again on the next call.
    /// </summary>
    private static GoodsDataBasic _movementGoodsBasic = null;
    private static GoodsDataBasic _duelSwordGoodsBasic = null;
    private static GoodsDataBasic _newStarDuelSwordGoodsBasic = null;
    /// <summary>
    /// One shared result list that every call to GetTerritoryTradeRandomGoodsList clears and
    /// refills.
    /// </summary>
    private static List<GoodsDataBasic> _territoryRandomGoodsBasicList = new List<GoodsDataBasic>() ;

    /// <summary>
    /// Nulls the fixed tables and cached entries and empties both dictionaries, so the next getter
    /// reloads from XML. The territory random result list is not reset and keeps its contents until
    /// the next random pick.
    /// </summary>
    public static void ReGameInit()
    {
        _movementGoodsBasic = null;
        _duelSwordGoodsBasic = null;
        _newStarDuelSwordGoodsBasic = null;
        _goodsDataBasicList = null;
        _scoutGoodsBasicList = null;
        _hotDealGoodsDataBasicList = null;
        _territoryTradeGoodsDataBasicList = null;
        _soulItemGoodsBasicList = null;
        _scoutGoodsBannerList = null;

        _tavernGoodsList.Clear();
        _sceretGoodsList.Clear();
    }

    /// <summary>
    /// Each table is checked on its own, so only the missing ones are read. Every table is prepared
    /// right after it is deserialized (SetListData, or Initialize for the banner list), before any
    /// getter reads its lists.
    /// </summary>
    private static void LoadXML()
    {
        if (_goodsDataBasicList == null)
        {
            _goodsDataBasicList = XmlManager.LoadXML("GoodsDataBasicList", typeof(GoodsDataBasicList)) as GoodsDataBasicList;
            _goodsDataBasicList.SetListData();
        }

        if (_scoutGoodsBasicList == null)
        {
            _scoutGoodsBasicList = XmlManager.LoadXML("ScoutGoodsDataBasicList", typeof(GoodsDataBasicList)) as GoodsDataBasicList;
            _scoutGoodsBasicList.SetListData();
        }

        if (_hotDealGoodsDataBasicList == null)
        {
            _hotDealGoodsDataBasicList = XmlManager.LoadXML("HotDealGoodsDataBasicList", typeof(GoodsDataBasicList)) as GoodsDataBasicList;
            _hotDealGoodsDataBasicList.SetListData();
        }

        if (_scoutGoodsBannerList == null)
        {
            // The banner list is a different type from the goods tables, so it is prepared with
            // Initialize instead of SetListData.
            _scoutGoodsBannerList = XmlManager.LoadXML("ScoutGoodsBannerBasicList", typeof(ScoutGoodsBannerBasicList)) as ScoutGoodsBannerBasicList;
            _scoutGoodsBannerList.Initialize();
        }
        
        if(_territoryTradeGoodsDataBasicList == null)
        {
            _territoryTradeGoodsDataBasicList = XmlManager.LoadXML("TerritorialGoodsDataBasicList", typeof(GoodsDataBasicList)) as GoodsDataBasicList;
            _territoryTradeGoodsDataBasicList.SetListData();
        }

        if (_soulItemGoodsBasicList == null)
        {
            _soulItemGoodsBasicList = XmlManager.LoadXML("SoulItemGoodsDataBasicList", typeof(GoodsDataBasicList)) as GoodsDataBasicList;
            _soulItemGoodsBasicList.SetListData();
        }
    }

    public static GoodsDataBasic GetMovementGoodsDataBasic()
    {
        LoadXML();

        if (_movementGoodsBasic == null)
        {
            // The index to search for comes from the loaded normal table, and the search covers
            // only that table's items.
            _movementGoodsBasic = GetGoodsBasicByIndex(_goodsDataBasicList._movementGoodsIndex);
        }
        return _movementGoodsBasic;
    }
    
    /// <summary>
    /// Returns the charge count stored in the normal table, or logs and returns 0 when that table
    /// is null.
    /// </summary>
    public static int GetMovementChargeCount()
    {
        LoadXML();

        if(_goodsDataBasicList != null)
        {
            return _goodsDataBasicList._movementChargeCount;
        }

        GameUtil.Log("GetMovementChargeCount - _goodsDataBasicList is null");
        return 0;
    }

    public static GoodsDataBasic GetDuelSwordGoodsDataBasic()
    {
        LoadXML();

        if(_duelSwordGoodsBasic == null)
        {
            _duelSwordGoodsBasic = GetGoodsBasicByIndex(_goodsDataBasicList._duelSwordGoodsIndex);
        }

        return _duelSwordGoodsBasic;
    }

    public static GoodsDataBasic GetNewStarDuelSwordGoodsDataBasic()
    {
        LoadXML();

        if (_newStarDuelSwordGoodsBasic == null)
        {
            _newStarDuelSwordGoodsBasic = GetGoodsBasicByIndex(_goodsDataBasicList._newStarDuelSwordGoodsIndex);
        }

        return _newStarDuelSwordGoodsBasic;
    }




	/// <summary>
	/// Returns the tab title list of the table chosen by shop type. For the normal, hot deal,
	/// scout, trade and soul item types this is the table's own list object, so changes made by
	/// callers affect the cached data. Any type not listed here, such as ST_COSTUME, yields null.
	/// </summary>
	public static List<string> GetTabTitleListByShopType(ShopType _shopType, int _index = 0)
    {
        LoadXML();

        List<string> l_ret = null;

        switch (_shopType)
        {
            case ShopType.ST_NORMAL:
                l_ret = _goodsDataBasicList._tabTitleList;
                break;
            case ShopType.ST_HOTDEAL:
                l_ret = _hotDealGoodsDataBasicList._tabTitleList;
                break;
            case ShopType.ST_SCOUT:
                l_ret = _scoutGoodsBasicList._tabTitleList;
                break;
            case ShopType.ST_TRADE:
                l_ret = _territoryTradeGoodsDataBasicList._tabTitleList;
                break;
            case ShopType.ST_SOULITEM:
                l_ret = _soulItemGoodsBasicList._tabTitleList;
                break;
            case ShopType.ST_SCERET:
                {
                    // _index chooses the file. For example, 1 loads or reuses
                    // "GoodsDataBasicList1" from the Sceret cache.
                    GoodsDataBasicList l_info = GetSceretGoodsBasicList("GoodsDataBasicList" + _index.ToString());
                    if (l_info != null)
                    {
                        l_ret = l_info._tabTitleList;
                    }
                }
                break;
            case ShopType.ST_TAVERN:
                {
                    GoodsDataBasicList l_info = GetTavernGoodsBasicList("GoodsDataBasicList" + _index.ToString());
                    if (l_info != null)
                    {
                        l_ret = l_info._tabTitleList;
                    }
                }
                break;
        }

        return l_ret;
    }

	/// <summary>
	/// Searches only the normal table's shop tab type list and returns the position of the first
	/// match. For example, a list of [5, 7, 9] with argument 7 returns 1, and 4 returns -1.
	/// </summary>
	public static int GetTabIndexByShopTabType(int _shopTabType)
    {
        LoadXML();

        for (int i = 0;i < _goodsDataBasicList._shopTabTypeList.Count;i++)
        {
            if (_goodsDataBasicList._shopTabTypeList[i] == _shopTabType)
            {
                return i;
            }
        }

        return -1;
    }

	/// <summary>
	/// Same selection by shop type as the tab titles, but returns the table's tutorial group codes;
	/// unlisted types yield null.
	/// </summary>
	public static List<int> GetTutorialGroupCodeByShopType(ShopType _shopType, int _index = 0)
    {
        LoadXML();

        List<int> l_ret = null;

        switch (_shopType)
        {
            case ShopType.ST_NORMAL:
                l_ret = _goodsDataBasicList._tutorialGroupCode;
                break;
            case ShopType.ST_HOTDEAL:
                l_ret = _hotDealGoodsDataBasicList._tutorialGroupCode;
                break;
            case ShopType.ST_SCOUT:
                l_ret = _scoutGoodsBasicList._tutorialGroupCode;
                break;
            case ShopType.ST_TRADE:
                l_ret = _territoryTradeGoodsDataBasicList._tutorialGroupCode;
                break;
            case ShopType.ST_SOULITEM:
                l_ret = _soulItemGoodsBasicList._tutorialGroupCode;
                break;
            case ShopType.ST_SCERET:
                {
                    GoodsDataBasicList l_info = GetSceretGoodsBasicList("GoodsDataBasicList" + _index.ToString());
                    if (l_info != null)
                    {
                        l_ret = l_info._tutorialGroupCode;
                    }
                }
                break;
            case ShopType.ST_TAVERN:
                {
                    GoodsDataBasicList l_info = GetTavernGoodsBasicList("GoodsDataBasicList" + _index.ToString());
                    if (l_info != null)
                    {
                        l_ret = l_info._tutorialGroupCode;
                    }
                }
                break;
        }

        return l_ret;
    }

	/// <summary>
	/// Delegates to each table's GetTabUseGoodsList for the chosen shop type; unlisted types yield
	/// null.
	/// </summary>
	public static List<TabUseGoods> GetTabUseGoodsListByShopType(ShopType _shopType, int _index = 0)
    {
        LoadXML();

        List<TabUseGoods> l_ret = null;

        switch (_shopType)
        {
            case ShopType.ST_NORMAL:
                l_ret = _goodsDataBasicList.GetTabUseGoodsList();
                break;
            case ShopType.ST_HOTDEAL:
                l_ret = _hotDealGoodsDataBasicList.GetTabUseGoodsList();
                break;
            case ShopType.ST_SCOUT:
                l_ret = _scoutGoodsBasicList.GetTabUseGoodsList();
                break;
            case ShopType.ST_TRADE:
                l_ret = _territoryTradeGoodsDataBasicList.GetTabUseGoodsList();
                break;
            case ShopType.ST_SOULITEM:
                l_ret = _soulItemGoodsBasicList.GetTabUseGoodsList();
                break;
            case ShopType.ST_SCERET:
                {
                    GoodsDataBasicList l_info = GetSceretGoodsBasicList("GoodsDataBasicList" + _index.ToString());
                    if (l_info != null)
                    {
                        l_ret = l_info.GetTabUseGoodsList();
                    }
                }
                break;
            case ShopType.ST_TAVERN:
                {
                    GoodsDataBasicList l_info = GetTavernGoodsBasicList("GoodsDataBasicList" + _index.ToString());
                    if (l_info != null)
                    {
                        l_ret = l_info.GetTabUseGoodsList();
                    }
                }
                break;
        }

        return l_ret;
    }

    /// <summary>
    /// Returns the NPC prefab name list for the normal, hot deal, trade, Sceret and tavern shops;
    /// every other type yields null.
    /// </summary>
    public static List<string> GetNpcPrefabsNameListByShopType(ShopType _shopType, int _index = 0)
    {
        LoadXML();

        List<string> l_ret = null;

        switch (_shopType)
        {
            case ShopType.ST_NORMAL:
                l_ret = _goodsDataBasicList._tabNpcList;
                
                break;
            case ShopType.ST_HOTDEAL:
                l_ret = _hotDealGoodsDataBasicList._tabNpcList;
                break;
            case ShopType.ST_TRADE:
                l_ret = _territoryTradeGoodsDataBasicList._tabNpcList;
                break;
            case ShopType.ST_SCERET:
                {
                    GoodsDataBasicList l_info = GetSceretGoodsBasicList("GoodsDataBasicList" + _index.ToString());
                    if (l_info != null)
                    {
                        l_ret = l_info._tabNpcList;
                    }
                }
                break;
            case ShopType.ST_TAVERN:
                {
                    GoodsDataBasicList l_info = GetTavernGoodsBasicList("GoodsDataBasicList" + _index.ToString());
                    if (l_info != null)
                    {
                        l_ret = l_info._tabNpcList;
                    }
                }
                break;
            // Scout, costume and soul item shops carry no NPC list here and fall through to the
            // null result.
            case ShopType.ST_SCOUT:
                break;
            case ShopType.ST_COSTUME:
                break;
            case ShopType.ST_SOULITEM:
                break;
        }

        return l_ret;
    }


    /// <summary>
    /// Same shop type coverage as the NPC prefab list, but returns each table's tab ment list.
    /// </summary>
    public static List<string> GetNpcMentListByShopType(ShopType _shopType, int _index = 0)
    {
        LoadXML();

        List<string> l_ret = null;

        switch (_shopType)
        {
            case ShopType.ST_NORMAL:
                l_ret = _goodsDataBasicList._tabMentList;
                break;
            case ShopType.ST_HOTDEAL:
                l_ret = _hotDealGoodsDataBasicList._tabMentList;
                break;
            case ShopType.ST_TRADE:
                l_ret = _territoryTradeGoodsDataBasicList._tabMentList;
                break;
            case ShopType.ST_SCERET:
                {
                    GoodsDataBasicList l_info = GetSceretGoodsBasicList("GoodsDataBasicList" + _index.ToString());
                    if (l_info != null)
                    {
                        l_ret = l_info._tabMentList;
                    }
                }
                break;
            case ShopType.ST_TAVERN:
                {
                    GoodsDataBasicList l_info = GetTavernGoodsBasicList("GoodsDataBasicList" + _index.ToString());
                    if (l_info != null)
                    {
                        l_ret = l_info._tabMentList;
                    }
                }
                break;
            case ShopType.ST_SCOUT:
                break;
            case ShopType.ST_COSTUME:
                break;
            case ShopType.ST_SOULITEM:
                break;
        }

        return l_ret;
    }

    /// <summary>
    /// Same shop type coverage as the NPC prefab list, but returns each table's tab background
    /// list.
    /// </summary>
    public static List<string> GetShopBackgroundListByShopType(ShopType _shopType, int _index = 0)
    {
        LoadXML();

        List<string> l_ret = null;

        switch (_shopType)
        {
            case ShopType.ST_NORMAL:
                l_ret = _goodsDataBasicList._tabBackgroundList;
                break;
            case ShopType.ST_HOTDEAL:
                l_ret = _hotDealGoodsDataBasicList._tabBackgroundList;
                break;
            case ShopType.ST_TRADE:
                l_ret = _territoryTradeGoodsDataBasicList._tabBackgroundList;
                break;
            case ShopType.ST_SCERET:
                {
                    GoodsDataBasicList l_info = GetSceretGoodsBasicList("GoodsDataBasicList" + _index.ToString());
                    if (l_info != null)
                    {
                        l_ret = l_info._tabBackgroundList;
                    }
                }
                break;
            case ShopType.ST_TAVERN:
                {
                    GoodsDataBasicList l_info = GetTavernGoodsBasicList("GoodsDataBasicList" + _index.ToString());
                    if (l_info != null)
                    {
                        l_ret = l_info._tabBackgroundList;
                    }
                }
                break;
            case ShopType.ST_SCOUT:
                break;
            case ShopType.ST_COSTUME:
                break;
            case ShopType.ST_SOULITEM:
                break;
        }

        return l_ret;
    }

    /// <summary>
    /// Returns the normal table's item list itself, not a copy.
    /// </summary>
    public static List<GoodsDataBasic> GetGoodsList()
    {
        LoadXML();
        return _goodsDataBasicList._itemList;
    }

    /// <summary>
    /// Linear search of the normal table for the first item whose _index matches; returns null when
    /// none does. Other tables are not searched.
    /// </summary>
    public static GoodsDataBasic GetGoodsBasicByIndex(int _index)
    {
        LoadXML();

        for (int i = 0, iMax = _goodsDataBasicList._itemList.Count; i < iMax; ++i)
        {
            if (_goodsDataBasicList._itemList[i]._index == _index)
            {
                return _goodsDataBasicList._itemList[i];
            }
        }

        return null;
    }    


    /// <summary>
    /// Returns the territory trade table, or logs and returns null when it failed to load.
    /// </summary>
    public static GoodsDataBasicList GetTerritoryTradeGoodsBasicList()
    {
        LoadXML();

        if (_territoryTradeGoodsDataBasicList != null)
        {
            return _territoryTradeGoodsDataBasicList;
        }

        GameUtil.Log("GetTerritoryTradeGoodsBasicList - _territoryTradeGoodsDataBasicList is null");
        return null;
    }

    /// <summary>
    /// Picks one goods entry per trade slot from the territory trade table and returns them in slot
    /// order.
    /// </summary>
    public static List<GoodsDataBasic> GetTerritoryTradeRandomGoodsList()
    {
        LoadXML();


        if (_territoryTradeGoodsDataBasicList != null)
        {
            _territoryRandomGoodsBasicList.Clear();

            // Reseeding with the shop seed before picking means the same seed produces the same
            // picks on every call.
            TerritorialManager.CreateRandom(TerritorialManager.ShopRandomSeed);
            List<GoodsDataBasic> l_findList = new List<GoodsDataBasic>();
		    // The slot count is the number of entries in the slot open list plus the default open
		    // count. For example, 3 entries plus 2 default gives slots 1 to 5, and 5 picks.
		    int setValue = _territoryTradeGoodsDataBasicList._slotOpenList.Count + _territoryTradeGoodsDataBasicList._defaultOpen;
            for (int i = 1; i <= setValue; ++i)
            {
                l_findList.Clear();
                // Gathers every item whose slot number equals the current slot, keeping the
                // table's item order.
                l_findList = _territoryTradeGoodsDataBasicList._itemList.FindAll(obj => obj._goodsSlotNumber == i);
                var random = TerritorialManager.GetRandom(0, l_findList.Count);

                // Uses the random value as a position in the candidates for this slot, so slot i's
                // pick lands at position i-1 of the result.
                _territoryRandomGoodsBasicList.Add(l_findList[random]);
            }
            // The returned list is the shared static instance, so a later call overwrites the
            // result that an earlier caller holds.
            return _territoryRandomGoodsBasicList;
        }

        GameUtil.Log("GetTerritoryTradeGoodsList - _territoryTradeGoodsDataBasicList is null");
        return null;
    }

    /// <summary>
    /// The first request for a name loads and prepares the table and stores it. Later requests with
    /// the same name return that instance until ReGameInit clears the dictionary.
    /// </summary>
    private static GoodsDataBasicList GetTavernGoodsBasicList(string _xmlName)
    {
        GoodsDataBasicList l_ret = null;
        if (_tavernGoodsList.TryGetValue(_xmlName, out l_ret))
        {
            return l_ret;
        }

        l_ret = XmlManager.LoadXML(_xmlName, typeof(GoodsDataBasicList)) as GoodsDataBasicList;
        l_ret.SetListData();
        _tavernGoodsList.Add(_xmlName, l_ret);

        return l_ret;
    }

    /// <summary>
    /// Builds the XML name from the index and returns that tavern table's item list. It skips
    /// LoadXML because the tavern tables are loaded separately.
    /// </summary>
    public static List<GoodsDataBasic> GetTavernGoodsDataArray(int _index)
    {
        GoodsDataBasicList l_info = GetTavernGoodsBasicList("GoodsDataBasicList" + _index.ToString());
        if(l_info == null)
        {
            return null;
        }
        return l_info._itemList;
    }

    /// <summary>
    /// Works like the tavern loader but caches into the Sceret dictionary, so the same XML name can
    /// be cached in both dictionaries independently.
    /// </summary>
    private static GoodsDataBasicList GetSceretGoodsBasicList(string _xmlName)
    {
        GoodsDataBasicList l_ret = null;
        if (_sceretGoodsList.TryGetValue(_xmlName, out l_ret))
        {
            return l_ret;
        }

        l_ret = XmlManager.LoadXML(_xmlName, typeof(GoodsDataBasicList)) as GoodsDataBasicList;
        l_ret.SetListData();
        _sceretGoodsList.Add(_xmlName, l_ret);

        return l_ret;
    }

    /// <summary>
    /// Returns the item list of the Sceret table for "GoodsDataBasicList" plus the index, loading
    /// that table on first use.
    /// </summary>
    public static List<GoodsDataBasic> GetSceretShopGoodsList(int _index)
    {
        GoodsDataBasicList l_info = GetSceretGoodsBasicList("GoodsDataBasicList" + _index.ToString());
        if (l_info == null)
        {
            return null;
        }
        return l_info._itemList;
    }
    /// <summary>
    /// Returns the scout table's item list itself.
    /// </summary>
    public static List<GoodsDataBasic> GetScoutShopGoodsList()
    {
        LoadXML();

        return _scoutGoodsBasicList._itemList;
    }

    /// <summary>
    /// Linear search of the scout table only for the first item whose _index matches, or null when
    /// none does.
    /// </summary>
    public static GoodsDataBasic GetScoutShopGoodsByIndex(int _index)
    {
        LoadXML();

        for (int i = 0, iMax = _scoutGoodsBasicList._itemList.Count; i < iMax; ++i)
        {
            if (_scoutGoodsBasicList._itemList[i]._index == _index)
            {
                return _scoutGoodsBasicList._itemList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the soul item table's item list itself.
    /// </summary>
    public static List<GoodsDataBasic> GetSoulItemShopGoodsList()
    {
        LoadXML();

        return _soulItemGoodsBasicList._itemList;
    }

    /// <summary>
    /// Linear search of the soul item table only for the first item whose _index matches, or null
    /// when none does.
    /// </summary>
    public static GoodsDataBasic GetSoulItemShopGoodsByIndex(int _index)
    {
        LoadXML();

        for (int i = 0, iMax = _soulItemGoodsBasicList._itemList.Count; i < iMax; ++i)
        {
            if (_soulItemGoodsBasicList._itemList[i]._index == _index)
            {
                return _soulItemGoodsBasicList._itemList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Only the scout and soul item shops have a salesman icon here; every other type returns an
    /// empty string.
    /// </summary>
    public static string GetSaleManIconPath(ShopType _type)
    {
        LoadXML();
        switch(_type)
        {
            case ShopType.ST_SCOUT: return _scoutGoodsBasicList._salesManIcon;
            case ShopType.ST_SOULITEM: return _soulItemGoodsBasicList._salesManIcon;
        }
        return string.Empty;
    }

    /// <summary>
    /// Only the hot deal, normal and trade shops return tab info; other types return null.
    /// </summary>
    public static List<string> GetTabInfoList(ShopType _type)
    {
        LoadXML();
        switch (_type)
        {
            case ShopType.ST_HOTDEAL: return _hotDealGoodsDataBasicList._tabInfoList;
            case ShopType.ST_NORMAL: return _goodsDataBasicList._tabInfoList;
            case ShopType.ST_TRADE: return _territoryTradeGoodsDataBasicList._tabInfoList;
        }
        return null;
    }

    /// <summary>
    /// For scout this returns the name code field; for soul item it returns that table's
    /// _salesManMentCode. Any other type returns 0.
    /// </summary>
    public static int GetSaleManNameCode(ShopType _type)
    {
        LoadXML();
        switch (_type)
        {
            case ShopType.ST_SCOUT: return _scoutGoodsBasicList._salesManNameCode;
            case ShopType.ST_SOULITEM: return _soulItemGoodsBasicList._salesManMentCode;
        }
        return 0;
    }
    /// <summary>
    /// Tab icons exist only for the scout and soul item shops; other types return null.
    /// </summary>
    public static List<string> GetTabIconList(ShopType _type)
    {
        LoadXML();
        switch (_type)
        {
            case ShopType.ST_SCOUT: return _scoutGoodsBasicList._tabIconList;
            case ShopType.ST_SOULITEM: return _soulItemGoodsBasicList._tabIconList;
        }
        return null;
    }
    /// <summary>
    /// Only the scout shop has a default tutorial code; every other type returns 0.
    /// </summary>
    public static int GetDefaultTutorialCode(ShopType _type)
    {
        LoadXML();
        switch (_type)
        {
            case ShopType.ST_SCOUT: return _scoutGoodsBasicList._defaultTutorial;            
        }
        return 0;
    }

    /// <summary>
    /// Returns the banner rotation time, or logs and returns 9999 when the banner list is missing.
    /// </summary>
    public static float GetScoutBannerRotationTime()
    {
        LoadXML();

        if(_scoutGoodsBannerList != null)
        {
            return _scoutGoodsBannerList._bannerRotationTime;
        }

        GameUtil.Log("GetScoutBannerRotationTime _scoutGoodsBannerList is null");
        return 9999f;
    }

    /// <summary>
    /// Returns the banner start hours from the banner list, or logs and returns 0 when that list is
    /// missing.
    /// </summary>
    public static int GetScoutBannerNewHours()
    {
        LoadXML();

        if (_scoutGoodsBannerList != null)
        {
            return _scoutGoodsBannerList._bannerStartHours;
        }

        GameUtil.Log("GetScoutBannerNewHours _scoutGoodsBannerList is null");
        return 0;
    }

    /// <summary>
    /// Returns the banner end hours from the banner list, or logs and returns 0 when that list is
    /// missing.
    /// </summary>
    public static int GetScoutBannerEndHours()
    {
        LoadXML();

        if (_scoutGoodsBannerList != null)
        {
            return _scoutGoodsBannerList._bannerEndHours;
        }

        GameUtil.Log("GetScoutBannerEndHours _scoutGoodsBannerList is null");
        return 0;
    }

    /// <summary>
    /// The int is cast to the scout tab enum, and the main tab and tabs 1 to 5 each map to their
    /// own banner set. Any other value is logged and returns null.
    /// </summary>
    public static List<string> GetScoutGoodsBanner(int _tabIndex)
    {
        LoadXML();

        switch((ScoutGoodsTabType)_tabIndex)
        {
            case ScoutGoodsTabType.SGTT_MAIN: return _scoutGoodsBannerList._mainBannerSet;
            case ScoutGoodsTabType.SGTT_TAB1: return _scoutGoodsBannerList._tab1BannerSet;
            case ScoutGoodsTabType.SGTT_TAB2: return _scoutGoodsBannerList._tab2BannerSet;
            case ScoutGoodsTabType.SGTT_TAB3: return _scoutGoodsBannerList._tab3BannerSet;
            case ScoutGoodsTabType.SGTT_TAB4: return _scoutGoodsBannerList._tab4BannerSet;
            case ScoutGoodsTabType.SGTT_TAB5: return _scoutGoodsBannerList._tab5BannerSet;
            default:
                GameUtil.Log("ShopGoodsData BannerList null Index : "+_tabIndex.ToString());
                return null;
        }
    }

    /// <summary>
    /// Only the scout and soul item tables are available here. Every other shop type, including the
    /// normal shop, is logged as invalid and returns null.
    /// </summary>
    public static GoodsDataBasicList GetGoodsDataBasicList(ShopType _shopType)
    {
        LoadXML();

        switch (_shopType)
        {
            case ShopType.ST_SCOUT:
                {
                    if (_scoutGoodsBasicList != null)
                    {
                        return _scoutGoodsBasicList;
                    }

                    GameUtil.Log("ShopGoodsData GetGoodsDataBasicList _scoutGoodsBasicList is null");
                }
                break;
            case ShopType.ST_SOULITEM:
                {
                    if (_soulItemGoodsBasicList != null)
                    {
                        return _soulItemGoodsBasicList;
                    }

                    GameUtil.Log("ShopGoodsData GetGoodsDataBasicList _soulItemGoodsBasicList is null");
                }
                break;
            default:
                {
                    GameUtil.Log("ShopGoodsData GetGoodsDataBasicList Invaild ShopType : " + _shopType);
                }
                break;
        }

        return null;
    }

    /// <summary>
    /// Returns the banner list's own item list, or logs and returns null when that list is missing.
    /// </summary>
    public static List<ScoutGoodsBannerBasic> GetScoutGoodsBannerBasicList()
    {
        LoadXML();

        if (_scoutGoodsBannerList != null)
        {
            return _scoutGoodsBannerList._itemList;
        }

        GameUtil.Log("ShopGoodsData GetScoutGoodsBannerBasicList is null");
        return null;
    }

    /// <summary>
    /// Returns the first banner entry whose goods tab equals the argument. It logs and returns null
    /// when nothing matches or the banner list is missing.
    /// </summary>
    public static ScoutGoodsBannerBasic GetScoutGoodsBannerBasic(int _goodsTab)
    {
        LoadXML();

        if (_scoutGoodsBannerList != null)
        {
            for (int i = 0, iMax = _scoutGoodsBannerList._itemList.Count; i < iMax; ++i)
            {
                if (_scoutGoodsBannerList._itemList[i]._goodsTab == _goodsTab)
                {
                    return _scoutGoodsBannerList._itemList[i];
                }
            }

            GameUtil.Log("GetScoutGoodsBannerBasicList - Not Find ScoutGoodsBannerBasic GoodsTab : " + _goodsTab);
            return null;
        }

        GameUtil.Log("ShopGoodsData GetScoutGoodsBannerBasicList _scoutGoodsBannerList is null");
        return null;
    }

    /// <summary>
    /// The int is cast to ShopType and resolved through GetGoodsDataBasicList, so only the scout
    /// and soul item shops can return their sale seconds; every other type gives -1.
    /// </summary>
    public static int GetShopSaleSeconds(int _shopType)
    {
        LoadXML();
        var goods = GetGoodsDataBasicList((ShopType)_shopType);
        if (goods != null)
        {
            return goods._nextGoodsSaleSeconds;
        }
        return -1;
    }
}
