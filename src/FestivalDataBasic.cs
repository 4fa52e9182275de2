/*
 * Loads festival package rows from the "FestivalDataBasicList" XML and picks which rows to show as
 * shop entries, lobby banners and automatic popups. FestivalData loads the list on first use, runs
 * SetFilePath once to add the locale suffix to prefab and banner paths, and then passes every
 * query to the FestivalDataBasicList instance. A list query first runs PrepareData, which caches
 * the user, the cleared campaign stage, the popup location and the smallest item remain day. It
 * then calls PrepareCheck for each row to set _tmpCheckBasic, which every Check method reads, and
 * sorts the result with Compare after setting _checkPriority. The lists it returns are fields that
 * are reused, so each call clears and refills them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text;

public class FestivalDataBasic
{
    public int _index;
    public int _listSortValue;
    public int _popupType;
    public int _eventType;
    public int _eventCode;
    public int _goodsIndex1;
    public int _goodsIndex2;
    public int _goodsIndex3;
    public int _goodsIndex4;
    public int _goodsIndex5;
    public int _goodsIndex6;
    public int _goodsIndex7;
    public int _goodsIndex8;
    public int _freeGoodsIndex1;
    public int _userLevelStart;
    public int _userLevelEnd;
    public int _campaignClearStart;
    public int _campaignClearEnd;
    public int _packageDisableType;
    public int _popupOnce;
    public int _popupLocation;
    public int _popupUserLevelStart;
    public int _popupUserLevelEnd;
    public int _popupCampaignClearStart;
    public int _popupCampaignClearEnd;
    public int _popupShowRemainDay;
    public int _popupShowTerm;
    public int _magicValue1;
    public int _magicValue2;
    public int _magicValue3;
    public int _magicValue4;
    public int _magicValue5;
    public int _magicValue6;
    public int _magicValue7;
    public int _magicValue8;
    public int _lobbyBannerPriority;

    public bool _isPopupOnce = true;
    public string _shopType = "none";
    public string _windowPrefabName = "none";
    public string _lobbyBannerImagePath = "none";

    private string _localePrefabName = String.Empty;

    public bool _isReShowButton = true;

    /// <summary>
    /// Returns the locale-suffixed prefab name that SetFilePath set, or _windowPrefabName when none
    /// was set, for example when the locale path is empty.
    /// </summary>
    public string LocaleWindowPrefabName
    {
        get
        {
            if (String.IsNullOrEmpty(_localePrefabName))
                return _windowPrefabName;

            return _localePrefabName;
        }

        set
        {
            _localePrefabName = value;
        }
    }

    /// <summary>
    /// Maps a zero-based package slot to _goodsIndex1 through _goodsIndex5, so slot 2 returns
    /// _goodsIndex3; any slot outside 0 to 4 returns -1.
    /// </summary>
    public int GetGoodsIndex(int _packageIndex)
    {
        if (_packageIndex == 0)
            return _goodsIndex1;
        else if (_packageIndex == 1)
            return _goodsIndex2;
        else if (_packageIndex == 2)
            return _goodsIndex3;
        else if (_packageIndex == 3)
            return _goodsIndex4;
        else if (_packageIndex == 4)
            return _goodsIndex5;

        return -1;
    }

    /// <summary>
    /// _shopType is matched as a substring, so "none" admits every type and a value of "12" admits
    /// types 1, 2 and 12.
    /// </summary>
    public bool IsContainsShopType(int _type)
    {
        if (_shopType == "none")
            return true;

        return _shopType.Contains(_type.ToString());
    }
}

public class FestivalDataBasicList
{
    public int _maxOpenCount;
    public int _popupShowMinute;
    public int _autoPopupCharStar;
    public float _lobbyBannerRotationTime;

    [XmlElement(Type = typeof(FestivalDataBasic))]
    public List<FestivalDataBasic> _itemList;

    /// <summary>
    /// These result lists are reused by the Get methods, and GetBannerList and GetLiveBannerList
    /// both fill _bannerItemList.
    /// </summary>
    public List<FestivalDataBasic> _bannerItemList = new List<FestivalDataBasic>();
    public List<FestivalDataBasic> _displayItemList = new List<FestivalDataBasic>();
    public List<FestivalDataBasic> _popupItemList = new List<FestivalDataBasic>();
    public List<FestivalDataBasic> _exceptionPopupItemList = new List<FestivalDataBasic>();

    /// <summary>
    /// Per-query state: _checkPriority selects the Compare mode, the next three fields are filled
    /// by PrepareData, and _tmpCheckBasic is the row that every Check method reads.
    /// </summary>
    private bool _checkPriority;
    private int _checkRemainDay;
    private int _clearCampaignIndex;
    private AutoPopupLocation _popupLocation = AutoPopupLocation.APL_MAX;
    private UserDataBasic _userData;
    private FestivalDataBasic _tmpCheckBasic;

    /// <summary>
    /// Looks the row up through the static FestivalData, which searches this same loaded list, and
    /// returns false when the index has no row. Under either disable type, a row is hidden once its
    /// package is complete. Under PDT_BUY_ALL_PACKAGE it is also hidden when no once-limited goods
    /// can still be bought. Any other disable type returns true.
    /// </summary>
    public bool IsFestivalDisplay(int _index)
    {
        FestivalDataBasic basic = FestivalData.GetFestivalDataBasicByIndex(_index);

        if (basic == null)
            return false;

        switch (basic._packageDisableType)
        {
            case (int)PackageDisableType.PDT_BUY_THIS_PACKAGE:
                return !PackageManager.IsComplete((FestivalPackageType)basic._popupType);

            case (int)PackageDisableType.PDT_BUY_ALL_PACKAGE:
                return !PackageManager.IsComplete((FestivalPackageType)basic._popupType) && !IsOnceLimitAllGoodsBuy(basic);
        }

        return true;
    }

    /// <summary>
    /// Returns false as soon as one once-limited goods in slots 0 through PI_5 still has purchases
    /// left. Returns true when every such goods is used up or none exists. Empty slots (0) and
    /// goods with no shop data are skipped.
    /// </summary>
    private bool IsOnceLimitAllGoodsBuy(FestivalDataBasic _festivalDataBasic)
    {
        for (int iCount = 0; iCount <= (int)PackageIndex.PI_5; ++iCount)
        {
            int goodsIndex = _festivalDataBasic.GetGoodsIndex(iCount);

            if (goodsIndex == 0)
                continue;

            GoodsDataBasic goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(goodsIndex);

            if (goodsBasic == null)
                continue;

            if (goodsBasic._goodsLimitCountField >= (int)GoodsLimitCountType.GLT_ONCE
            && goodsBasic._goodsLimitCountField <= (int)GoodsLimitCountType.GLT_ONCE_MAX
            && CheckBuyLimitCount(goodsIndex) == true)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Returns true while the count that ShopBuyLimitManager reports for the goods' limit field is
    /// below _goodsLimitCount. With a limit of 1, a count of 0 gives true and a count of 1 gives
    /// false. When the goods have no shop data, it logs and returns false.
    /// </summary>
    private bool CheckBuyLimitCount(int _goodsIndex)
    {
        GoodsDataBasic basic = ShopGoodsData.GetGoodsBasicByIndex(_goodsIndex);

        if (basic == null)
        {
            GameUtil.Log("PackageManager - CheckBuyLimitCount GoodsIndex : " + _goodsIndex);
            return false;
        }

        int iLimitCount = ShopBuyLimitManager.GetLimitCount(basic._goodsLimitCountField);

        if (iLimitCount >= basic._goodsLimitCount)
            return false;

        return true;
    }

    /// <summary>
    /// Appends the locale path to every window prefab name and to the part before '*' in banner
    /// paths. With locale path "_en", "Banner*Icon" becomes "Banner_en*Icon". Banner paths that do
    /// not split into exactly two parts keep their XML value. Banner paths are rewritten in place,
    /// so this must run only once per load.
    /// </summary>
    public void SetFilePath()
    {
        if (String.IsNullOrEmpty(AppLocaleData.Data.LocalePath()))
            return;

        StringBuilder sb = new StringBuilder();

        for (int i = 0, imax = _itemList.Count; i < imax; ++i)
        {
            sb.Append(_itemList[i]._windowPrefabName).Append(AppLocaleData.Data.LocalePath());
            _itemList[i].LocaleWindowPrefabName = sb.ToString();
            // Setting Length to 0 empties the builder so it can be reused for the next string.
            sb.Length = 0;

            string[] bannerNames = _itemList[i]._lobbyBannerImagePath.Split('*');

            if (bannerNames.Length != 2)
                continue;

            sb.Append(bannerNames[0]).Append(AppLocaleData.Data.LocalePath()).Append("*").Append(bannerNames[1]);
            _itemList[i]._lobbyBannerImagePath = sb.ToString();
            sb.Length = 0;
        }
    }

    /// <summary>
    /// Shop list: rows that pass the list-up checks and whose _shopType admits _type, sorted by
    /// ascending _listSortValue.
    /// </summary>
    public List<FestivalDataBasic> GetDisplayList(int _type)
    {
        // The field list is cleared here, so a list returned by an earlier call is emptied too.
        List<FestivalDataBasic> list = _displayItemList;
        list.Clear();

        PrepareData();

        for (int i = 0; i < _itemList.Count; i++)
        {
            PrepareCheck(_itemList[i]);

            if (IsVaildListUp() == false)
                continue;

            if (_itemList[i].IsContainsShopType(_type) == false)
                continue;

            list.Add(_itemList[i]);
        }

        _checkPriority = false;
        list.Sort(this.Compare);

        return list;
    }

    /// <summary>
    /// Banner list: rows with a nonzero banner priority that pass the list-up checks, sorted by
    /// ascending priority and then by _listSortValue.
    /// </summary>
    public List<FestivalDataBasic> GetBannerList()
    {
        List<FestivalDataBasic> list = _bannerItemList;
        list.Clear();

        PrepareData();

        for (int i = 0; i < _itemList.Count; i++)
        {
            PrepareCheck(_itemList[i]);

            if (IsVaildBanner() == false)
                continue;

            list.Add(_itemList[i]);
        }

        _checkPriority = true;
        list.Sort(this.Compare);

        return list;
    }

    /// <summary>
    /// Updates the last banner list in place instead of rebuilding it. A row already in the list is
    /// removed when its event has ended or it no longer displays; any other row is added if it now
    /// qualifies. PrepareData is not called here, so the level and campaign checks use the values
    /// cached by the last full query.
    /// </summary>
    public List<FestivalDataBasic> GetLiveBannerList()
    {
        List<FestivalDataBasic> list = _bannerItemList;

        for (int i = 0; i < _itemList.Count; i++)
        {
            PrepareCheck(_itemList[i]);

            if (list.Contains(_itemList[i]))
            {
                if (CheckLiveEvent() == false)
                    list.Remove(_itemList[i]);

                if (CheckDisplay() == false)
                    list.Remove(_itemList[i]);
            }
            else
            {
                if (IsVaildBanner() == false)
                    continue;

                list.Add(_itemList[i]);
            }
        }

        _checkPriority = true;
        list.Sort(this.Compare);

        return list;
    }

    /// <summary>
    /// Auto popup list: rows that pass every popup check, sorted by ascending _listSortValue.
    /// </summary>
    public List<FestivalDataBasic> GetAutoPopupList()
    {
        List<FestivalDataBasic> list = _popupItemList;
        list.Clear();

        PrepareData();

        for (int i = 0; i < _itemList.Count; i++)
        {
            PrepareCheck(_itemList[i]);

            if (IsVaildPopup() == false)
                continue;

            list.Add(_itemList[i]);
        }

        _checkPriority = false;
        list.Sort(this.Compare);

        return list;
    }

    /// <summary>
    /// Rows come only from IsVaildExceptionPopup, which admits nothing but the wake-up package.
    /// </summary>
    public List<FestivalDataBasic> GetExceptionPopupList()
    {
        List<FestivalDataBasic> list = _exceptionPopupItemList;
        list.Clear();

        PrepareData();

        for (int i = 0; i < _itemList.Count; i++)
        {
            PrepareCheck(_itemList[i]);

            if (IsVaildExceptionPopup() == false)
                continue;

            list.Add(_itemList[i]);
        }

        _checkPriority = false;
        list.Sort(this.Compare);

        return list;
    }

    /// <summary>
    /// For FPT_LEVELUP and FPT_WAKEUP, the first row of that type whose event is live is returned;
    /// if none is live, the first row of that type in list order is returned. For other types it
    /// returns the first row with a matching _popupType. When nothing matches, it logs and returns
    /// null.
    /// </summary>
    public FestivalDataBasic GetDataByPackageType(int _type)
    {
        for (int i = 0; i < _itemList.Count; i++)
        {
            if (_type == (int)FestivalPackageType.FPT_LEVELUP || _type == (int)FestivalPackageType.FPT_WAKEUP)
            {
                List<FestivalDataBasic> events = GetDataListByPackageType(_type);

                for (int j = 0, jMax = events.Count; j < jMax; ++j)
                {
                    PrepareCheck(events[j]);

                    if (CheckLiveEvent() == true && events[j]._popupType == _type)
                        return events[j];
                }
            }

            if (_itemList[i]._popupType == _type)
                return _itemList[i];
        }

        GameUtil.Log("GetDataByPackageType() - FestivalDataBasic is null : FestivalPackageType " + _type);
        return null;
    }

    /// <summary>
    /// Builds a new list on each call, so unlike the query lists it is not shared between callers.
    /// </summary>
    public List<FestivalDataBasic> GetDataListByPackageType(int _type)
    {
        List<FestivalDataBasic> list = new List<FestivalDataBasic>();

        for (int i = 0; i < _itemList.Count; i++)
        {
            if (_itemList[i]._popupType == _type)
                list.Add(_itemList[i]);
        }

        return list;
    }

    public FestivalDataBasic GetDataByIndex(int _index)
    {
        for (int i = 0; i < _itemList.Count; i++)
        {
            if (_itemList[i]._index == _index)
                return _itemList[i];
        }

        GameUtil.Log("GetDataByIndex() - FestivalDataBasic is null : Index " + _index);
        return null;
    }

    /// <summary>
    /// Skips rows whose first three goods are all 0. The first row that holds the goods in one of
    /// those three slots decides the result through the list-up checks. Those checks read the state
    /// cached by the last PrepareData call, since it is not called here.
    /// </summary>
    public bool IsVaildPackageByGoodsIndex(int _goodsIndex)
    {
        for (int i = 0; i < _itemList.Count; i++)
        {
            if (_itemList[i]._goodsIndex1 == 0 && _itemList[i]._goodsIndex2 == 0 && _itemList[i]._goodsIndex3 == 0)
                continue;

            if (_goodsIndex.CompareTo(_itemList[i]._goodsIndex1) == 0
             || _goodsIndex.CompareTo(_itemList[i]._goodsIndex2) == 0
             || _goodsIndex.CompareTo(_itemList[i]._goodsIndex3) == 0)
            {
                PrepareCheck(_itemList[i]);
                return IsVaildListUp();
            }
        }

        return false;
    }

    /// <summary>
    /// Rows with equal _listSortValue compare as 0 unless banner priority is checked and differs.
    /// List.Sort is not stable, so their relative order is undefined.
    /// </summary>
    public int Compare(FestivalDataBasic _lhs, FestivalDataBasic _rhs)
    {
        if (!_checkPriority && _lhs._listSortValue == _rhs._listSortValue)
            return 0;

        if (_checkPriority)
        {
            int result = _lhs._lobbyBannerPriority.CompareTo(_rhs._lobbyBannerPriority);

            if (result != 0)
                return result;

            return _lhs._listSortValue.CompareTo(_rhs._listSortValue);
        }

        return _lhs._listSortValue.CompareTo(_rhs._listSortValue);
    }

    private void PrepareData()
    {
        _userData = UserDataManager.UserData;
        _clearCampaignIndex = UserCampaignManager.GetStageNumber(0, 0);
        _popupLocation = FestivalManager.Instance.CurrentAutoPopupLocation;

        List<UseItemInvenBasic> useItemInvenList = UseItemInvenManager.GetUseItemInvenBasicListByResourcesType((int)ResourceType.RT_ITEM);

        // Finds the smallest remain day across RT_ITEM inventory: items with 3 and 7 days give 3,
        // an empty list gives 0, and a null list keeps the previous value.
        if (useItemInvenList != null)
        {
            int nSmallestRemainDay = 9999;

            if (useItemInvenList.Count == 0)
                nSmallestRemainDay = 0;

            for (int i = 0; i < useItemInvenList.Count; ++i)
            {
                int nTmpRemainDay = GameUtil.GetRemainDay(useItemInvenList[i].GetUseItemRemainSec());

                if (nSmallestRemainDay > nTmpRemainDay)
                    nSmallestRemainDay = nTmpRemainDay;
            }

            _checkRemainDay = nSmallestRemainDay;
            GameUtil.Log("FestivalData - PrepareData() Smallest RemainDay : " + _checkRemainDay);
        }
    }

    /// <summary>
    /// A null row, or a row with index 0, is logged and leaves _tmpCheckBasic on the last accepted
    /// row, so the checks that follow read that earlier row.
    /// </summary>
    private void PrepareCheck(FestivalDataBasic _basic)
    {
        if (_basic == null)
        {
            GameUtil.Log("!!!! FestivalData - PrepareCheck() FestivalDataBasic is null");
            return;
        }

        if (_basic._index == 0)
        {
            GameUtil.Log("!!!! FestivalData - PrepareCheck() FestivalDataBasic - Index is Zero !!!!");
            return;
        }

        _tmpCheckBasic = _basic;
    }
    
    /// <summary>
    /// Checks run in order and stop at the first failure; the banner and list-up checks use the
    /// non-popup level and campaign ranges.
    /// </summary>
    private bool IsVaildBanner()
    {
        if (_tmpCheckBasic._lobbyBannerPriority == 0)
            return false;
        
        if (CheckLiveEvent() == false)
            return false;

        if (CheckLevel(false) == false)
            return false;

        if (CheckClearCampaign(false) == false)
            return false;

        if (CheckDisplay() == false)
            return false;

        return true;
    }

    private bool IsVaildListUp()
    {
        if (CheckLiveEvent() == false)
            return false;

        if (CheckLevel(false) == false)
            return false;

        if (CheckClearCampaign(false) == false)
            return false;

        if (CheckDisplay() == false)
            return false;

        return true;
    }

    /// <summary>
    /// Uses the popup-specific level and campaign ranges rather than the list-up ones; any failing
    /// check rejects the row.
    /// </summary>
    private bool IsVaildPopup()
    {
        if (CheckReShow() == false)
            return false;

        if (CheckLocation() == false)
            return false;

        if (CheckLiveEvent() == false)
            return false;

        if (CheckLevel(true) == false)
            return false;

        if (CheckClearCampaign(true) == false)
            return false;

        if (CheckPurchase() == false)
            return false;

        if (CheckRemainDay() == false)
            return false;

        if (CheckReserve() == false)
            return false;

        if (CheckDisplay() == false)
            return false;

        if (CheckException() == false)
            return false;

        return true;
    }

    /// <summary>
    /// Admits only FPT_WAKEUP rows, and only while PackageManager.IsWakeUpPackageShow is set. The
    /// flag is cleared before the checks run, so one raise of the flag admits at most one row, even
    /// when the checks fail. An admitted row has its reshow button hidden and is marked not to
    /// reshow, so later popup queries reject it through CheckReShow.
    /// </summary>
    private bool IsVaildExceptionPopup()
    {
        switch ((FestivalPackageType)_tmpCheckBasic._popupType)
        {
            case FestivalPackageType.FPT_WAKEUP:
                if(PackageManager.IsWakeUpPackageShow == true)
                {
                    PackageManager.IsWakeUpPackageShow = false;

                    if (CheckReShow() == false)
                        return false;

                    if (CheckPurchase() == false)
                        return false;

                    _tmpCheckBasic._isReShowButton = false;
                    PackageManager.SetNotReShow(_tmpCheckBasic._index);

                    return true;
                }
                break;
        }

        return false;
    }

    private bool CheckReShow()
    {
        return !PackageManager.GetNotReShow(_tmpCheckBasic._index);
    }

    private bool CheckLocation()
    {
        if (_tmpCheckBasic._popupLocation != (int)_popupLocation)
            return false;

        return true;
    }

    /// <summary>
    /// A bound of 0 means no limit on that side; with start 10 and end 0, level 12 passes and level
    /// 8 fails.
    /// </summary>
    private bool CheckLevel(bool _isPopup)
    {
        int iLevel = _userData.GetLevel();
        int iUserLevelStart = _isPopup ? _tmpCheckBasic._popupUserLevelStart : _tmpCheckBasic._userLevelStart;
        int iUserLevelEnd = _isPopup ? _tmpCheckBasic._popupUserLevelEnd : _tmpCheckBasic._userLevelEnd;

        if (iUserLevelStart != 0 && iLevel < iUserLevelStart)
            return false;

        if (iUserLevelEnd != 0 && iLevel > iUserLevelEnd)
            return false;

        return true;
    }

    /// <summary>
    /// Same rule as CheckLevel, applied to the cleared campaign stage that PrepareData cached.
    /// </summary>
    private bool CheckClearCampaign(bool _isPopup)
    {
        int iClearCampaignStart = _isPopup ? _tmpCheckBasic._popupCampaignClearStart : _tmpCheckBasic._campaignClearStart;
        int iClearCampaignEnd = _isPopup ? _tmpCheckBasic._popupCampaignClearEnd : _tmpCheckBasic._campaignClearEnd;

        if (iClearCampaignStart != 0 && _clearCampaignIndex < iClearCampaignStart)
            return false;

        if (iClearCampaignEnd != 0 && _clearCampaignIndex > iClearCampaignEnd)
            return false;

        return true;
    }

    /// <summary>
    /// A row with no event type or no event code counts as always live.
    /// </summary>
    private bool CheckLiveEvent()
    {
        if (_tmpCheckBasic._eventType == 0 || _tmpCheckBasic._eventCode == 0)
            return true;

        return EventDateManager.IsEventCheckByTypeAndCode(_tmpCheckBasic._eventType, (uint)_tmpCheckBasic._eventCode);
    }

    /// <summary>
    /// Example: a _popupShowRemainDay of 5 passes when the smallest item remain day is 3 and fails
    /// when it is 7.
    /// </summary>
    private bool CheckRemainDay()
    {
        return _tmpCheckBasic._popupShowRemainDay >= _checkRemainDay;
    }

    /// <summary>
    /// Rejects a row only when it is an FPT_DIA package, its _magicValue1 is at least the cleared
    /// stage, and PackageManager reports it reserved. For example, a magic value of 20 with stage
    /// 15 and a reserved package is rejected.
    /// </summary>
    private bool CheckReserve()
    {
        return !(_tmpCheckBasic._popupType == (int)FestivalPackageType.FPT_DIA && (_tmpCheckBasic._magicValue1 >= _clearCampaignIndex) && PackageManager.IsReserve((FestivalPackageType)_tmpCheckBasic._popupType));
    }

    private bool CheckPurchase()
    {
        return PackageManager.IsPurchase((FestivalPackageType)_tmpCheckBasic._popupType);
    }

    private bool CheckDisplay()
    {
        return IsFestivalDisplay(_tmpCheckBasic._index);
    }

    /// <summary>
    /// FPT_SKILLBOOK rows never appear as auto popups.
    /// </summary>
    private bool CheckException()
    {
        switch ((FestivalPackageType)_tmpCheckBasic._popupType)
        {
            case FestivalPackageType.FPT_SKILLBOOK:
                return false;
        }

        return true;
    }
}

public static class FestivalData
{
    private static FestivalDataBasicList _festivalDataBasicList;

	public static void ReGameInit()
	{
        _festivalDataBasicList = null;
	}
    
    /// <summary>
    /// Each wrapper loads the list on demand; when the list is missing it logs and returns false,
    /// null or 0.
    /// </summary>
    public static bool IsFestivalDisplay(int _index)
    {
        LoadXML();

        if (_festivalDataBasicList != null)
        {
            return _festivalDataBasicList.IsFestivalDisplay(_index);
        }
        else
        {
            GameUtil.Log("IsFestivalDisplay() - FestivalData is null");
        }

        return false;
    }

    public static List<FestivalDataBasic> GetFestivalDataBasicList()
    {
        LoadXML();

        if (_festivalDataBasicList != null)
        {
            return _festivalDataBasicList._itemList;
        }
        else
        {
            GameUtil.Log("GetFestivalDataBasicList() - FestivalData is null");
        }

        return null;
    }

    public static float GetBannerRotationTime()
    {
        LoadXML();

        if (_festivalDataBasicList != null)
        {
            return _festivalDataBasicList._lobbyBannerRotationTime;
        }
        else
        {
            GameUtil.Log("GetBannerRotationTime() - FestivalData is null");
        }

        return 0.0f;
    }

    public static int GetAutoPopupCharStar()
    {
        LoadXML();

        if (_festivalDataBasicList != null)
        {
            return _festivalDataBasicList._autoPopupCharStar;
        }
        else
        {
            GameUtil.Log("GetAutoPopupCharStar() - FestivalData is null");
        }

        return 0;
    }

    public static int GetPopupShowMinute()
    {
        LoadXML();

        if (_festivalDataBasicList != null)
        {
            return _festivalDataBasicList._popupShowMinute;
        }
        else
        {
            GameUtil.Log("GetPopupShowMinute() - FestivalData is null");
        }

        return 0;
    }

    public static int GetMaxOpenCount()
    {
        LoadXML();

        if (_festivalDataBasicList != null)
        {
            return _festivalDataBasicList._maxOpenCount;
        }
        else
        {
            GameUtil.Log("GetMaxOpenCount() - FestivalData is null");
        }

        return 0;
    }

    public static List<FestivalDataBasic> GetDisplayList(FestivalWindowOpenType _type)
    {
        LoadXML();

        if (_festivalDataBasicList != null)
        {
            return _festivalDataBasicList.GetDisplayList((int)_type);
        }
        else
        {
            GameUtil.Log("GetDisplayList() - FestivalData is null");
        }

        return null;
    }

    public static List<FestivalDataBasic> GetBannerList()
    {
        LoadXML();

        if (_festivalDataBasicList != null)
        {
            return _festivalDataBasicList.GetBannerList();
        }
        else
        {
            GameUtil.Log("GetBannerList() - FestivalData is null");
        }

        return null;
    }

    public static List<FestivalDataBasic> GetLiveBannerList()
    {
        LoadXML();

        if (_festivalDataBasicList != null)
        {
            return _festivalDataBasicList.GetLiveBannerList();
        }
        else
        {
            GameUtil.Log("GetLiveBannerList() - FestivalData is null");
        }

        return null;
    }

    public static List<FestivalDataBasic> GetAutoPopupList()
    {
        LoadXML();

        if (_festivalDataBasicList != null)
        {
            return _festivalDataBasicList.GetAutoPopupList();
        }
        else
        {
            GameUtil.Log("GetAutoPopupList() - FestivalData is null");
        }

        return null;
    }

    public static List<FestivalDataBasic> GetExceptionPopupList()
    {
        LoadXML();

        if (_festivalDataBasicList != null)
        {
            return _festivalDataBasicList.GetExceptionPopupList();
        }
        else
        {
            GameUtil.Log("GetExceptionPopupList() - FestivalData is null");
        }

        return null;
    }

    public static bool IsVaildPackageByGoodsIndex(int _goodsIndex)
    {
        LoadXML();

        if (_festivalDataBasicList != null)
        {
            return _festivalDataBasicList.IsVaildPackageByGoodsIndex(_goodsIndex);
        }
        else
        {
            GameUtil.Log("IsVaildPackageByGoodsIndex() - FestivalData is null");
        }

        return false;
    }

    public static FestivalDataBasic GetFestivalDataBasicByPackageType(int _type)
    {
        LoadXML();

        if (_festivalDataBasicList != null)
        {
            return _festivalDataBasicList.GetDataByPackageType(_type);
        }
        else
        {
            GameUtil.Log("GetFestivalDataBasicByPackageType() - FestivalData is null");
        }

        return null;
    }

    public static List<FestivalDataBasic> GetFestivalDataBasicListByPackageType(int _type)
    {
        LoadXML();

        if (_festivalDataBasicList != null)
        {
            return _festivalDataBasicList.GetDataListByPackageType(_type);
        }
        else
        {
            GameUtil.Log("GetFestivalDataBasicListByPackageType() - FestivalData is null");
        }

        return null;
    }

    public static FestivalDataBasic GetFestivalDataBasicByIndex(int _index)
    {
        LoadXML();

        if (_festivalDataBasicList != null)
        {
            return _festivalDataBasicList.GetDataByIndex(_index);
        }
        else
        {
            GameUtil.Log("GetFestivalDataBasicByIndex() - FestivalData is null");
        }

        return null;
    }

    /// <summary>
    /// Loads the list and localizes its paths once per cache lifetime; ReGameInit clears the cache,
    /// so the next call reloads the XML and runs SetFilePath again.
    /// </summary>
    private static void LoadXML()
    {
        if (_festivalDataBasicList == null)
        {
            _festivalDataBasicList = XmlManager.LoadXML("FestivalDataBasicList", typeof(FestivalDataBasicList)) as FestivalDataBasicList;
            _festivalDataBasicList.SetFilePath();
        }
    }
}
