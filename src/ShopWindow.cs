/*
 * Runs a shop screen in three modes: normal, hot deal and territory trade. A Create* method stores
 * per-tab NPC names, NPC lines, titles, tutorial codes and backgrounds from ShopGoodsData, toggles
 * the widgets for that mode, and in hot deal and trade mode selects tab 1 and restarts a countdown
 * coroutine. SelectGoodsTab filters the goods for the current mode and tab into _goodsList and
 * pushes it, the tab's currency list and its info text to child objects with SendMessage.
 * ReLoadShop rebuilds the current mode and runs after a resume from pause, after a screen re-entry
 * following a package purchase or a change of day, and after a trade refresh. _selectMessageType
 * records which confirmation is open so OnMsgOk knows what to do.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ShopWindow : MonoBehaviour
{
    public Transform _npcParent;
    public GameObject _objectBackground;
    public UILabel _labelShopContainTitle;
    public UILabel _labelShopTabNpcMent;
    public GameObject[] _objectTabButtonList;
    public GameObject _objectContainTitleSort;
    public GameObject _objectRemainSec;
    public UILabel _labelRemainSec;
    public GameObject _objectShopPolicies;
    public UILabel _labelTabInfo;
    public GameObject _objectTerritoryInfo;
    public GameObject _objectTutorialButton;
    public GameObject _objectRefreshButton;
    public GameObject _objectSaleListWindow;
    public GameObject _objectTabUseGoodsList;
    public GameObject _objectGoodsList;
    public GameObject _objectRandomBoxUseWindow;
    public GameObject _objectUiMoveController;
    public GameObject _objectTerritoryTradeRemainSec;
    /// <summary>
    /// These five lists are indexed by 0-based tab button index. Any of them may be null or shorter
    /// than the number of tabs, and CurrentSelectIndex bounds-checks each lookup before using it.
    /// </summary>
    private List<int> _tabTutorialList;
    private ShopType _shopType;
    private List<string> _tabTitleList;
    private List<string> _tabMentList;
    private List<string> _tabNpcPrefabsNameList;
    private List<string> _tabBackgroundList;
    /// <summary>
    /// The same list instance is cleared, refilled and sent to _objectGoodsList on every tab
    /// selection.
    /// </summary>
    private List<GoodsDataBasic> _goodsList = new List<GoodsDataBasic>();
    private TerritoryInvenBasic _territoryInvenBasic;
    private GameObject _objectNpcPrefabs;
    /// <summary>
    /// A 1-based goods tab number. SetTabLabelInfo and SetTabUseGoodsList subtract 1 from it. Hot
    /// deal and trade mode set it to 1, while CreateShop leaves the stored value unchanged.
    /// </summary>
    private int _selectGoodsTab;
    /// <summary>
    /// OnMsgOk acts on 1 by requesting a trade refresh and on 2 by moving to
    /// _targetWindowType/_targetWindowSubIndex. Any other value does nothing.
    /// </summary>
    private int _selectMessageType;
    private int _targetWindowType;
    private int _targetWindowSubIndex;
    /// <summary>
    /// The day of the month, recorded when the screen moves out. Only the day number is compared,
    /// so leaving on the 14th and returning on the 15th reloads the shop. It starts at 0, so the
    /// first screen-in always differs from today and reloads.
    /// </summary>
    private int _prevDate;
    /// <summary>
    /// Set on quit so that OnDisable skips pooling and label cleanup during shutdown.
    /// </summary>
    private bool _isApplicationQuit;
    public string _defaultBackgroundPath = "BackgroundGUI4*map21s";

    private void OnEnable()
    {
        // Cleared on enable so that OnMoveScreenIn reloads only for packages bought while this
        // window is active.
        PackageManager.IsPurchasePackage = false;
        FestivalManager.Instance.CheckPopup(AutoPopupLocation.APL_SHOP, true);
        _selectMessageType = 0;
        _targetWindowType = 0;
        _targetWindowSubIndex = 0;
        BlackScene.instance.SetFadeOut(null, 0.3f);
    }

    private void OnApplicationQuit()
    {
        _isApplicationQuit = true;
    }

    private void OnDisable()
    {
        if (_isApplicationQuit)
        {
            return;
        }
        // Returns early when LoadingManager.IsNotChangeLevel() is true, which keeps the NPC, the
        // labels and the running countdowns for that kind of disable.
        if (LoadingManager.IsNotChangeLevel())
        {
            return;
        }
        if (_objectNpcPrefabs != null && NpcPrefabsManager.Instance)
        {
            NpcPrefabsManager.Instance.ReturnNpcPrefab(_objectNpcPrefabs, false);
        }
        _labelTabInfo.text = string.Empty;
        _labelRemainSec.text = string.Empty;
        _labelShopTabNpcMent.text = string.Empty;
        _labelShopContainTitle.text = string.Empty;
        _objectShopPolicies.SetActive(false);
        _objectGoodsList.SetActive(false);
        _objectTutorialButton.SetActive(false);
        _objectRandomBoxUseWindow.SetActive(false);
        _objectBackground.SetActive(false);
        // Ends both countdowns. The next CreateHotDealShop or CreateTerritoryTradeShop starts them
        // again with fresh remaining seconds from their managers.
        StopAllCoroutines();
    }

    private void OnApplicationPause(bool _pause)
    {
        // Only a resume (pause == false) triggers the reload. The reload restarts the countdowns
        // from the managers' current values, so the time spent paused is not counted down locally.
        if (!_pause)
        {
            StartCoroutine("AfterApplicationPause");
        }
    }

    private IEnumerator AfterApplicationPause()
    {
        // Waits one frame before ReLoadShop runs.
        yield return null;
        ReLoadShop();
    }

    /// <summary>
    /// Applies the visuals for a 0-based tab index. Each list lookup falls back when the index is
    /// out of range: the tutorial button is hidden, the NPC line and title are cleared, and
    /// _defaultBackgroundPath is used. For example, with three backgrounds and index 3, the default
    /// background is shown.
    /// </summary>
    private void CurrentSelectIndex(int _index)
    {
        _objectTutorialButton.SetActive(false);
        if (_tabTutorialList != null && _index < _tabTutorialList.Count)
        {
            _objectTutorialButton.SetActive(true);
            _objectTutorialButton.SendMessage("SetGroupNumber", _tabTutorialList[_index]);
        }
        // The current NPC goes back to the pool before the next one is fetched, so only one NPC is
        // parented under _npcParent at a time.
        if (_objectNpcPrefabs != null && NpcPrefabsManager.Instance)
        {
            NpcPrefabsManager.Instance.ReturnNpcPrefab(_objectNpcPrefabs, false);
        }
        if (_tabNpcPrefabsNameList != null && _index < _tabNpcPrefabsNameList.Count)
        {
            if (NpcPrefabsManager.Instance)
            {
                // The NPC is placed at the parent's origin and turned 180 degrees around Y.
                _objectNpcPrefabs = NpcPrefabsManager.Instance.GetNpcPrefab(
                    _tabNpcPrefabsNameList[_index],
                    _npcParent,
                    Vector3.zero,
                    Quaternion.Euler(new Vector3(0f, 180f, 0f)));
            }
            if (_objectNpcPrefabs != null)
            {
                _objectNpcPrefabs.SetActive(true);
            }
        }
        _labelShopTabNpcMent.text = string.Empty;
        if (_tabMentList != null && _index < _tabMentList.Count)
        {
            _labelShopTabNpcMent.text = _tabMentList[_index];
        }
        _labelShopContainTitle.text = string.Empty;
        if (_tabTitleList != null && _index < _tabTitleList.Count)
        {
            _labelShopContainTitle.text = _tabTitleList[_index];
        }
        string backGroundPath = _defaultBackgroundPath;
        if (_tabBackgroundList != null && _index < _tabBackgroundList.Count)
        {
            backGroundPath = _tabBackgroundList[_index];
        }
        _objectBackground.SetActive(true);
        _objectBackground.SendMessage("ChangeSpriteByPath", backGroundPath);
        // Only hot deal mode re-sorts the title container.
        if (_shopType == ShopType.ST_HOTDEAL)
        {
            _objectContainTitleSort.SendMessage("Sort");
        }
    }

    /// <summary>
    /// Maps a ShopTabType value to a tab index and selects that tab. A value of -1 means the tab
    /// was not found: tab 0 is used, and if FindObjectManager exists, a message box shows text 1719
    /// with "@" replaced by that tab's localized name. Types not listed in the switch get a fixed
    /// English text.
    /// </summary>
    private void SelectShopTabType(int _type)
    {
        int tabIndexByShopTabType = ShopGoodsData.GetTabIndexByShopTabType(_type);
        if (tabIndexByShopTabType == -1)
        {
            tabIndexByShopTabType = 0;
            if (FindObjectManager.instance)
            {
                string messageText = LocalTextData.GetLocalText(1719);
                switch ((ShopTabType)_type)
                {
                    case ShopTabType.STY_RECOMMEND:
                        messageText = messageText.Replace("@", LocalTextData.GetLocalText(264));
                        break;
                    case ShopTabType.STT_AP:
                        messageText = messageText.Replace("@", LocalTextData.GetLocalText(21083));
                        break;
                    case ShopTabType.STY_GOLD:
                        messageText = messageText.Replace("@", LocalTextData.GetLocalText(21084));
                        break;
                    case ShopTabType.STY_HONOR:
                        messageText = messageText.Replace("@", LocalTextData.GetLocalText(10179));
                        break;
                    case ShopTabType.STY_JEWELRY:
                        messageText = messageText.Replace("@", LocalTextData.GetLocalText(21085));
                        break;
                    case ShopTabType.STY_PACKAGE:
                        messageText = messageText.Replace("@", LocalTextData.GetLocalText(21081));
                        break;
                    default:
                        messageText = "Not Found Shop Type";
                        break;
                }
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(
                    messageText, null, MsgBoxType.MSG_SHADOW_OK, 0f, 
                    MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
        }
        // SendMessage targets every component on this GameObject, so the handler for
        // SelectTabIndex may be on another script.
        gameObject.SendMessage("SelectTabIndex", tabIndexByShopTabType);
    }

    /// <summary>
    /// Shows one tab button per title and hides the rest. For example, with 5 buttons and 3 titles,
    /// buttons 0–2 are shown with their titles and buttons 3–4 are hidden. A null list hides every
    /// button, and titles beyond the number of buttons are ignored.
    /// </summary>
    private void SetTabTitle(List<string> _tabTitle)
    {
        _tabTitleList = _tabTitle;
        for (int i = 0; i < _objectTabButtonList.Length; i++)
        {
            if (_tabTitleList != null && i < _tabTitleList.Count)
            {
                _objectTabButtonList[i].SetActive(true);
                _objectTabButtonList[i].SendMessage("SetTitle", _tabTitleList[i]);
            }
            else
            {
                _objectTabButtonList[i].SetActive(false);
            }
        }
    }

    private void SetSalesNpc(List<string> _nameList, List<string> _mentList)
    {
        _tabNpcPrefabsNameList = _nameList;
        _tabMentList = _mentList;
    }

    private void SetTutorialGroupCode(List<int> _tutorialGroupCodeList)
    {
        _tabTutorialList = _tutorialGroupCodeList;
    }

    private void SetBackground(List<string> _backgroundList)
    {
        _tabBackgroundList = _backgroundList;
    }

    /// <summary>
    /// Sets up normal mode without selecting a tab or starting a countdown. ReLoadShop follows this
    /// with SelectGoodsTab(_selectGoodsTab), which keeps the previously chosen tab.
    /// </summary>
    private void CreateShop()
    {
        _shopType = ShopType.ST_NORMAL;
        SetSalesNpc(
            ShopGoodsData.GetNpcPrefabsNameListByShopType(_shopType, 0),
            ShopGoodsData.GetNpcMentListByShopType(_shopType, 0));
        SetTabTitle(ShopGoodsData.GetTabTitleListByShopType(_shopType, 0));
        SetTutorialGroupCode(ShopGoodsData.GetTutorialGroupCodeByShopType(
            _shopType, 0));
        SetBackground(ShopGoodsData.GetShopBackgroundListByShopType(_shopType, 0));
        _objectRemainSec.SetActive(false);
        _objectRefreshButton.SetActive(false);
        _objectTerritoryTradeRemainSec.SetActive(false);
        _objectTerritoryInfo.SetActive(false);
        FestivalManager.Instance.ShowPopup();
    }

    /// <summary>
    /// Sets up trade mode, shows the refresh button and territory info, and selects goods tab 1.
    /// </summary>
    private void CreateTerritoryTradeShop()
    {
        _shopType = ShopType.ST_TRADE;
        SetSalesNpc(
            ShopGoodsData.GetNpcPrefabsNameListByShopType(_shopType, 0),
            ShopGoodsData.GetNpcMentListByShopType(_shopType, 0));
        SetTabTitle(ShopGoodsData.GetTabTitleListByShopType(_shopType, 0));
        SetTutorialGroupCode(
            ShopGoodsData.GetTutorialGroupCodeByShopType(_shopType, 0));
        SetBackground(ShopGoodsData.GetShopBackgroundListByShopType(_shopType, 0));
        _objectRefreshButton.SetActive(true);
        _objectRefreshButton.SendMessage("SetButton");
        _objectRemainSec.SetActive(false);
        _objectTerritoryInfo.SetActive(true);
        _selectGoodsTab = 1;
        SelectGoodsTab(_selectGoodsTab);
        _objectTerritoryTradeRemainSec.SetActive(true);
        // Stopping by name first keeps a single countdown running. StopCoroutine(string) only
        // works because the coroutine is started with the string overload.
        StopCoroutine("TerritoryTradeRemainSecCheckProcess");
        StartCoroutine(
            "TerritoryTradeRemainSecCheckProcess", (float)TerritorialManager.ShopRemainSeconds);
    }

    /// <summary>
    /// Sets up hot deal mode: shows the remaining-time label, selects tab 1 and restarts the hot
    /// deal countdown from HotDealManager.
    /// </summary>
    private void CreateHotDealShop()
    {
        _shopType = ShopType.ST_HOTDEAL;
        SetSalesNpc(
            ShopGoodsData.GetNpcPrefabsNameListByShopType(_shopType, 0),
            ShopGoodsData.GetNpcMentListByShopType(_shopType, 0));
        SetTabTitle(ShopGoodsData.GetTabTitleListByShopType(_shopType, 0));
        SetTutorialGroupCode(ShopGoodsData.GetTutorialGroupCodeByShopType(
            _shopType, 0));
        SetBackground(ShopGoodsData.GetShopBackgroundListByShopType(_shopType, 0));
        _objectRemainSec.SetActive(true);
        _objectRefreshButton.SetActive(false);
        _objectTerritoryTradeRemainSec.SetActive(false);
        _objectTerritoryInfo.SetActive(false);
        _selectGoodsTab = 1;
        SelectGoodsTab(_selectGoodsTab);
        StopCoroutine("HotDealRemainSecCheckProcess");
        StartCoroutine(
            "HotDealRemainSecCheckProcess", (float)HotDealManager.GetRemainHotDealEndSec());
    }

    private void CheckCloseHotDeal()
    {
        if (_shopType == ShopType.ST_HOTDEAL)
        {
            gameObject.SendMessage("OnClose");
        }
    }

    /// <summary>
    /// Rebuilds _goodsList for the given 1-based tab and mode, then pushes it to the goods list
    /// along with the tab's currency buttons and info text. If the source list is null, the method
    /// returns before anything is sent.
    /// </summary>
    private void SelectGoodsTab(int _tab)
    {
        _selectGoodsTab = _tab;
        _goodsList.Clear();
        _objectGoodsList.SetActive(true);
        _objectRandomBoxUseWindow.SetActive(false);
        switch (_shopType)
        {
            case ShopType.ST_NORMAL:
                List<GoodsDataBasic> goodsList =
                    ShopGoodsData.GetGoodsList();
                if (goodsList == null)
                {
                    return;
                }
                for (int j = 0; j < goodsList.Count; j++)
                {
                    if (goodsList[j]._goodsTab != _tab)
                    {
                        continue;
                    }
                    if (!FestivalManager.Instance.CheckDisplayPackage(goodsList[j]))
                    {
                        continue;
                    }
                    if (ShopBuyLimitManager.IsExceptionError(goodsList[j]))
                    {
                        continue;
                    }
                    // Counts are written into the GoodsDataBasic objects returned by
                    // ShopGoodsData, so the goods list reads them from the same objects.
                    goodsList[j]._goodsRealCount =
                        ShopBuyLimitManager.GetLimitCount(goodsList[j]._goodsLimitCountField);
                    // Fields 10001–10040 are treated as capped purchases. The item is hidden once
                    // the bought count reaches the cap. For example, with field 10005 and limit 3,
                    // bought 3 hides the item and bought 2 shows it.
                    if (goodsList[j]._goodsLimitCountField >= 10001 &&
                        goodsList[j]._goodsLimitCountField <= 10040 &&
                        goodsList[j]._goodsRealCount >= goodsList[j]._goodsLimitCount)
                    {
                        continue;
                    }
                    _goodsList.Add(goodsList[j]);
                }
                break;
            case ShopType.ST_HOTDEAL:
                List<GoodsDataBasic> hotDealItemBasicList =
                    HotDealManager.GetHotDealItemBasicList();
                if (hotDealItemBasicList == null)
                {
                    return;
                }
                // Hot deal mode ignores _tab and lists every item. Each item gets a limit of 1, so
                // a bought item has real count 1 equal to its limit.
                for (int i = 0; i < hotDealItemBasicList.Count; i++)
                {
                    hotDealItemBasicList[i]._goodsLimitCount = 1;
                    hotDealItemBasicList[i]._goodsLimitCountField = -1;
                    hotDealItemBasicList[i]._goodsRealCount =
                        HotDealManager.IsBuyHotDealItem(hotDealItemBasicList[i]._index) ? 1 : 0;
                    _goodsList.Add(hotDealItemBasicList[i]);
                }
                break;
            case ShopType.ST_TRADE:
                List<GoodsDataBasic> territoryTradeRandomGoodsList =
                    ShopGoodsData.GetTerritoryTradeRandomGoodsList();
                if (territoryTradeRandomGoodsList == null)
                {
                    return;
                }
                for (int k = 0; k < territoryTradeRandomGoodsList.Count; k++)
                {
                    if (territoryTradeRandomGoodsList[k]._goodsTab != _tab)
                    {
                        continue;
                    }
                    // In trade mode a limit of 0 becomes 1, and a field of 0 becomes -2. The value
                    // -2 selects the per-item purchase flag from TerritorialManager instead of
                    // ShopBuyLimitManager.
                    territoryTradeRandomGoodsList[k]._goodsLimitCount =
                        ((territoryTradeRandomGoodsList[k]._goodsLimitCount == 0) ?
                        1 : territoryTradeRandomGoodsList[k]._goodsLimitCount);
                    territoryTradeRandomGoodsList[k]._goodsLimitCountField =
                        ((territoryTradeRandomGoodsList[k]._goodsLimitCountField == 0) ?
                        -2 : territoryTradeRandomGoodsList[k]._goodsLimitCountField);
                   if (territoryTradeRandomGoodsList[k]._goodsLimitCountField == -2)
                   {
                       territoryTradeRandomGoodsList[k]._goodsRealCount =
                           TerritorialManager.IsBuyShopItem(
                               territoryTradeRandomGoodsList[k]._index) ? 1 : 0;
                   }
                   else
                    {
                        territoryTradeRandomGoodsList[k]._goodsRealCount =
                            ShopBuyLimitManager.GetLimitCount(
                                territoryTradeRandomGoodsList[k]._goodsLimitCountField);
                    }
                    _goodsList.Add(territoryTradeRandomGoodsList[k]);
                }
                break;
        }
        // The same _goodsList instance is sent each time.
        _objectGoodsList.SendMessage("SetGoodsList", _goodsList);
        SetTabUseGoodsList();
        SetTabLabelInfo();
    }

    /// <summary>
    /// The tab info list is indexed with _selectGoodsTab - 1, clamped at 0. For example, tab 2
    /// reads entry 1 and tab 0 reads entry 0. The &lt;= Count check keeps positive tabs in range.
    /// Empty text leaves the policies object hidden.
    /// </summary>
    private void SetTabLabelInfo()
    {
        _labelTabInfo.text = string.Empty;
        _objectShopPolicies.SetActive(false);
        List<string> tabInfoList = ShopGoodsData.GetTabInfoList(_shopType);
        if (tabInfoList != null && _selectGoodsTab <= tabInfoList.Count)
        {
            string text = tabInfoList[Mathf.Max(0, _selectGoodsTab - 1)];
            if (!string.IsNullOrEmpty(text))
            {
                _labelTabInfo.text = text;
                _objectShopPolicies.SetActive(true);
                _objectShopPolicies.SendMessage("Sort");
            }
        }
    }

    /// <summary>
    /// Updates the hot deal label once per second until the coroutine is stopped. It takes no
    /// action when time runs out.
    /// </summary>
    private IEnumerator HotDealRemainSecCheckProcess(float _sec)
    {
        StringBuilder stringBuilder = new StringBuilder();
        while (true)
        {
            stringBuilder.Length = 0;
            stringBuilder.Append(LocalTextData.GetLocalText(118)).Append(" ");
            // 86400 seconds is one day. Whole days take priority over hours and minutes.
            int _remainDay = ((int)_sec / 86400);
            if (_remainDay > 0)
            {
                stringBuilder.Append(_remainDay.ToString())
                    .Append(LocalTextData.GetLocalText(11));
            }
            else
            {
                int _remainHour = (int)_sec % 86400 / 3600;
                int _remainMin = (int)_sec % 3600 / 60;
                if (_remainHour == 0)
                {
                    if (_remainMin == 0)
                    {
                        stringBuilder.Append(LocalTextData.GetLocalText(1418));
                    }
                    else
                    {
                        stringBuilder.Append(_remainMin.ToString())
                            .Append(LocalTextData.GetLocalText(9));
                    }
                }
                else
                {
                    // The format "00 :" pads the hour and adds a literal " :". For example, _sec
                    // 5430 gives hour 1 and minute 30, which displays "01 : 30". A value of 300
                    // gives hour 0 and minute 5, which displays "5" plus text 9. Under 60 seconds,
                    // text 1418 is shown.
                    stringBuilder.Append(_remainHour.ToString("00 :")).Append(_remainMin.ToString(" 00"));
                }
            }
            _labelRemainSec.text = stringBuilder.ToString();
            yield return new WaitForSeconds(1f);
            _sec -= 1f;
        }
    }

    /// <summary>
    /// Like the hot deal countdown, but it shows seconds as well and uses GameUtil for the split.
    /// It ends itself at zero.
    /// </summary>
    private IEnumerator TerritoryTradeRemainSecCheckProcess(float _sec)
    {
        StringBuilder _sb = new StringBuilder();
        while (true)
        {
            _sb.Length = 0;
            _sb.Append(LocalTextData.GetLocalText(118)).Append(" ");
            int _remainDay = ((int)_sec / 86400);
            if (_remainDay > 0)
            {
                _sb.Append(_remainDay).Append(LocalTextData.GetLocalText(11));
            }
            else
            {
                int _remainHour = GameUtil.GetRemainHour((int)_sec);
                int _remainMin = GameUtil.GetRemainMin((int)_sec);
                int _remainSec = GameUtil.GetRemainSec((int)_sec);
                if (_remainHour == 0)
                {
                    if (_remainMin == 0)
                    {
                        _sb.Append(LocalTextData.GetLocalText(1418));
                    }
                    else
                    {
                        _sb.Append(_remainMin)
                            .Append(LocalTextData.GetLocalText(9))
                            .Append(_remainSec)
                            .Append(LocalTextData.GetLocalText(8));
                    }
                }
                else
                {
                    _sb.Append(_remainHour)
                        .Append(LocalTextData.GetLocalText(10))
                        .Append(_remainMin)
                        .Append(LocalTextData.GetLocalText(9))
                        .Append(_remainSec)
                        .Append(LocalTextData.GetLocalText(8));
                }
            }
            _objectTerritoryTradeRemainSec.SendMessage("SetText", _sb.ToString());
            yield return new WaitForSeconds(1f);
            _sec -= 1f;
            // The check runs after each one-second wait. A start value of 3 sends the request
            // after three ticks. TerritoryShopOpenRequest calls OnRefreshGoodsComplete, and
            // ReLoadShop then starts a new countdown from TerritorialManager.ShopRemainSeconds.
            if (_sec <= 0f)
            {
                WebServerModule.instance.Request(
                    new TerritoryShopOpenRequest(OnRefreshGoodsComplete));
                yield break;
            }
        }
    }

    /// <summary>
    /// Keeps the entries whose 0-based _tabIndex matches _selectGoodsTab - 1; for example, tab 1
    /// keeps index 0. A null source returns early, so the earlier currency buttons stay.
    /// </summary>
    private void SetTabUseGoodsList()
    {
        List<TabUseGoods> tabUseGoodsListByShopType = null;
        switch (_shopType)
        {
            case ShopType.ST_NORMAL:
            case ShopType.ST_HOTDEAL:
            case ShopType.ST_TRADE:
                tabUseGoodsListByShopType =
                    ShopGoodsData.GetTabUseGoodsListByShopType(_shopType, 0);
                break;
        }
        if (tabUseGoodsListByShopType == null)
        {
            return;
        }
        List<TabUseGoods> useGoodsList = new List<TabUseGoods>();
        for (int i = 0; i < tabUseGoodsListByShopType.Count; i++)
        {
            if (tabUseGoodsListByShopType[i]._tabIndex != _selectGoodsTab - 1)
            {
                continue;
            }
            useGoodsList.Add(tabUseGoodsListByShopType[i]);
        }
        _objectTabUseGoodsList.SendMessage("SetUseGoodsList", useGoodsList);
    }

    /// <summary>
    /// Resets the dialog state, then passes everything to PurchaseManager. OnBuyOkComplete, OnMsgOk
    /// and OnMsgX are the callbacks it receives.
    /// </summary>
    private void OnGoodsBuy(GoodsDataBasic _goodsDataBasic)
    {
        _selectMessageType = 0;
        _targetWindowType = 0;
        _targetWindowSubIndex = 0;
        // Uses 0 when no territory inventory is set.
        int _territoryObjectIndex =
            _territoryInvenBasic != null ?
            _territoryInvenBasic.GetObjectIndex() : 0;
        PurchaseManager.Instance.OnProcess(new ShopRequestData(
            _territoryObjectIndex, _shopType, _goodsDataBasic, gameObject, 
            new UnityEngine.Events.UnityAction(OnBuyOkComplete),
            new UnityEngine.Events.UnityAction(OnMsgOk), 
            new UnityEngine.Events.UnityAction(OnMsgX), 0u));
    }

    private void OnBuyOkComplete()
    {
        _objectGoodsList.SendMessage("UpdateBuyLimitItem");
    }

    private void OnRefreshGoodsComplete()
    {
        ReLoadShop();
    }

    private void OnMsgOk()
    {
        if (_selectMessageType == 1)
        {
            // Reset before the request, so a later OK on another dialog does not trigger a second
            // refresh.
            _selectMessageType = 0;
            WebServerModule.instance.Request(
                new TerritoryShopRefreshRequest(OnRefreshGoodsComplete));
        }
        else if (_selectMessageType == 2)
        {
            // Unlike type 1, type 2 is not reset here.
            _objectUiMoveController.SendMessage(
                "SelectTarget", new UIMoveControllerBasic(_targetWindowType, _targetWindowSubIndex, 0, null, string.Empty));
        }
    }

    private void OnRefreshGoodsFailedNotEnoughGold()
    {
        // Stopping by name first keeps one WaitForNotEnoughGold running.
        StopCoroutine("WaitForNotEnoughGold");
        StartCoroutine("WaitForNotEnoughGold");
    }

    /// <summary>
    /// Compares the refresh cost with the player's currency of the refresh element type. For
    /// example, a cost of 50 with 30 held shows the lack message, while 50 held passes because the
    /// check is strictly greater-than. On success, _selectMessageType = 1 makes OnMsgOk send the
    /// refresh request.
    /// </summary>
    private void ImmediatelyRefreshTerritoryTradeShop()
    {
        if (FindObjectManager.instance)
        {
            int _elementType = ShopGoodsData.GetTerritoryTradeGoodsBasicList()._refreshType;
            int currencyCountByElementType = UserDataManager.UserData.GetCurrencyCountByElementType(_elementType);
            int _refreshCount = ShopGoodsData.GetTerritoryTradeGoodsBasicList()._refreshCount;
            if (_refreshCount > currencyCountByElementType)
            {
                FindObjectManager.instance.SetMessageBox(
                    new MessageBoxData(
                        LocalTextData.GetCurrencyMentLack(_elementType), 
                        null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, 
                        string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            else
            {
                _selectMessageType = 1;
                FindObjectManager.instance.SetMessageBox(
                    new MessageBoxData(LocalTextData.GetLocalText(2666)
                    .Replace("@", LocalTextData.GetCurrencyNameNoneBB(_elementType))
                    .Replace("#", _refreshCount.ToString()), gameObject, MsgBoxType.MSG_YESNO, 0f, 2170, 1693));
            }
        }
    }

    /// <summary>
    /// Waits _seconds, shows text 199 in a message box that closes after 3.1 seconds, waits another
    /// 3 seconds and then reloads.
    /// </summary>
    private IEnumerator RefreshGoodsList(float _seconds)
    {
        yield return new WaitForSeconds(_seconds);
        if (FindObjectManager.instance != null)
        {
            FindObjectManager.instance.SetMessageBox(
                new MessageBoxData(
                    LocalTextData.GetLocalText(199), 
                    null, MsgBoxType.MSG_TIMECLOSE, 3.1f, MsgCommandType.MCT_NONE,
                    string.Empty, string.Empty, "GUI1*textbar_char1"));
        }
        yield return new WaitForSeconds(3f);
        ReLoadShop();
    }

    private void CheckHotdealShopChange()
    {
        if (_shopType == ShopType.ST_HOTDEAL)
        {
            ReLoadShop();
        }
    }

    /// <summary>
    /// Hot deal and trade mode set _selectGoodsTab to 1 inside Create*, so a reload always returns
    /// them to tab 1 and builds that tab twice. Normal mode reapplies the stored tab.
    /// </summary>
    private void ReLoadShop()
    {
        switch (_shopType)
        {
            case ShopType.ST_NORMAL:
                CreateShop();
                break;
            case ShopType.ST_HOTDEAL:
                CreateHotDealShop();
                break;
            case ShopType.ST_TRADE:
                CreateTerritoryTradeShop();
                break;
        }
        SelectGoodsTab(_selectGoodsTab);
    }

    private void CloseRandomBoxUseWindow()
    {
        _objectRandomBoxUseWindow.SetActive(false);
    }

    /// <summary>
    /// Cancelling a purchase or refresh dialog leaves the shop unchanged.
    /// </summary>
    private void OnMsgX()
    {
    }

    private void OnMoveScreenIn()
    {
        // A package purchase takes priority. When it applies, _prevDate is not updated in that
        // call.
        if (PackageManager.IsPurchasePackage)
        {
            ReLoadShop();
            PackageManager.IsPurchasePackage = false;
        }
        else if (_prevDate != System.DateTime.Today.Day)
        {
            ReLoadShop();
            _prevDate = System.DateTime.Today.Day;
        }
    }

    private void OnMoveScreenOut()
    {
        _prevDate = System.DateTime.Today.Day;
    }

    // UI 호출
    public void OnRefreshButtonClick()
    {
        // The trade refresh path: check the cost, confirm, then request the refresh.
        ImmediatelyRefreshTerritoryTradeShop();
    }
    public void OnShowListButtonClick()
    {
        _objectSaleListWindow.SetActive(true);
    }

    public void OnClickShopPolicies()
    {
        PurchaseManager.Instance.OnShopPolicies();
    }
}
