/*
 * Builds the scout shop's special page: a banner list made from live tour-change events plus
 * configured events that are not running, the goods and currency buttons of the chosen banner, and
 * a countdown to the end of its event. Awake creates a fixed pool of goods icons. SetData then
 * builds and sorts the banners and opens the first one through SetPage. SetPage fills the pool,
 * the currency buttons, a staggered reveal coroutine and the countdown event. A purchase runs
 * OnGoodsBuy, then PurchaseManager, then OnBuyOkComplete, which plays the box effect and reapplies
 * buy limits to the shown goods. Child objects are driven by SendMessage, so their receiving
 * method names must match these strings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;

public class ScoutShopSpecialWindow : MonoBehaviour
{
    public GameObject _objectCharScoutEffect;
    public GameObject _objectMileageInfo;
    public GameObject _objectSpecialTabButton;
    public GameObject _objectBannerItemList;

    /// <summary>
    /// Horizontal step between pool icons: slot i sits at x = i * _goodsDistance, so with -155 the
    /// fourth slot (i = 3) is at -465 and the row grows leftward.
    /// </summary>
    public float _goodsDistance = -155f;
    public Transform _transformGoodsParent;
    public Transform _transformCurrencyParent;
    public GameObject _objectBigBanner;
    public GameObject _objectPopularAlarm;
    public GameObject _objectRemainTime;

    /// <summary>
    /// Active currency buttons are placed at _currencyStartPos, then at each further _currencyGap
    /// step, in pool order.
    /// </summary>
    public Vector3 _currencyStartPos;
    public Vector3 _currencyGap;

    /// <summary>
    /// Goods of the most recent OnGoodsBuy, read later by the OnBuyOkComplete and OnBuyFailed
    /// callbacks.
    /// </summary>
    private GoodsDataBasic _buyGoodsDataBasic;
    /// <summary>
    /// Size of the icon pool made in Awake; SetPage stops at this many goods, so extra goods in a
    /// tab are not shown.
    /// </summary>
    private int _maxGridItem = 4;

    /// <summary>
    /// Pooled goods icons, created once and reused by every page; index i shows _goodsList[i].
    /// </summary>
    private List<GameObject> _itemList = new List<GameObject>();

    /// <summary>
    /// Currency buttons created on demand; an inactive entry counts as free for reuse.
    /// </summary>
    private List<GameObject> _currencyButtonList = new List<GameObject>();
    /// <summary>
    /// Goods of the current page, in the same order as the icons; UpdateBuyLimitItem can remove
    /// entries when limits are reached.
    /// </summary>
    private List<GoodsDataBasic> _goodsList = new List<GoodsDataBasic>();
    private List<EventDateData> _ingameEventList = new List<EventDateData>();
    private List<ScoutShopSpecialBannerInfo> _bannerInfolist = new List<ScoutShopSpecialBannerInfo>();

    /// <summary>
    /// Event whose remaining time ProcessRemainTime counts down; it stays null when no live event
    /// matches the current tab.
    /// </summary>
    private EventDateData _currentEventDateData;
    private ScoutShopSpecialBannerInfo _currentBannerInfo;

    void Awake()
    {
        // Instantiates every icon up front, so later pages only toggle and refill them.
        for (int i = 0; i < _maxGridItem; ++i)
        {
            GameObject itemObject = GameObject.Instantiate(Resources.Load("Prefabs/ScoutShopWindow/RandomBoxIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            Transform selfTransform = itemObject.transform;
            selfTransform.parent = _transformGoodsParent;
            selfTransform.localScale = Vector3.one;
            selfTransform.localPosition = new Vector3(i * _goodsDistance, 0, 0);

            // Gives each icon this window's GameObject before it is hidden.
            itemObject.SendMessage("SetOwnerWindow", gameObject);
            itemObject.SetActive(false);
            _itemList.Add(itemObject);
        }
    }

    void OnDisable()
    {
        // Stops the countdown and hides every icon, so reopening the window does not show the
        // previous page's goods.
        StopCoroutine("ProcessRemainTime");

        if (_objectSpecialTabButton != null && _objectSpecialTabButton.activeInHierarchy)
            _objectSpecialTabButton.SendMessage("ClearButton");

        for (int i = 0, max = _itemList.Count; i < max; ++i)
        {
            _itemList[i].SetActive(false);
        }
    }

    /// <summary>
    /// Orders banners by ascending _listSortValue; List.Sort is not stable, so banners with equal
    /// values can come out in any order.
    /// </summary>
    private int Compare(ScoutShopSpecialBannerInfo _lhs, ScoutShopSpecialBannerInfo _rhs)
    {
        if(_lhs._scoutGoodsBannerBasic._listSortValue == _rhs._scoutGoodsBannerBasic._listSortValue)
        { 
            return 0;
        }
        return _lhs._scoutGoodsBannerBasic._listSortValue.CompareTo(_rhs._scoutGoodsBannerBasic._listSortValue);
    }

    /// <summary>
    /// Fills the banner list in two passes: first live events of the tour-change type with a
    /// nonzero banner code, then table events of that type that have no live counterpart. It then
    /// opens the lowest-sorted banner and hands the list to the banner list object.
    /// </summary>
    private void SetData()
    {
        _ingameEventList.Clear();
        _bannerInfolist.Clear();
        _ingameEventList = EventDateManager.GetEventListByType(EventType.ET_SCOUTTEN_TOURCHANGE);
        int _newTime = ShopGoodsData.GetScoutBannerNewHours();
        int _endTime = ShopGoodsData.GetScoutBannerEndHours();

        bool isNew = false;
        bool isEvnetEnd = false;

        int popular_count = 0;
        
        // First pass finds the highest popular count among valid live events, so only the top
        // event or events can be flagged popular below.
        for (int i = 0, max = _ingameEventList.Count; i < max; ++i)
        {
            EventDataBasic eventDataBasic = EventData.GetEventDataBasicByCode((int)_ingameEventList[i].GetCode());
            if (eventDataBasic == null) continue;
            if (eventDataBasic._eventDataType != (byte)EventType.ET_SCOUTTEN_TOURCHANGE) continue;
            if (eventDataBasic._magicValue1 == 0) continue;
            if(popular_count < _ingameEventList[i].GetPopulerCount())
            {
                popular_count = _ingameEventList[i].GetPopulerCount();
            }
        }

        for (int i = 0, max = _ingameEventList.Count; i < max; ++i)
        {
            // Seconds are cut to whole hours, so 5400 seconds becomes 1.
            int eventTime = (int)(_ingameEventList[i].GetEventStartSec() / 3600.0f);
            int eventRemainTime = (int)(_ingameEventList[i].GetEventRemainSec() / 3600.0f);

            // A banner is new when _newTime exceeds the start value in hours, and near its end
            // when _endTime exceeds the remaining hours; with _endTime 24 and 7200 seconds left (2
            // hours) the end flag is set.
            isNew = (_newTime > eventTime) ? true : false;
            isEvnetEnd = (_endTime > eventRemainTime) ? true : false;

            EventDataBasic eventDataBasic = EventData.GetEventDataBasicByCode((int)_ingameEventList[i].GetCode());
            
            if (eventDataBasic == null) continue;
            if (eventDataBasic._eventDataType != (byte)EventType.ET_SCOUTTEN_TOURCHANGE) continue;
            if (eventDataBasic._magicValue1 == 0) continue;

            ScoutGoodsBannerBasic scoutGoodsBannerBasic = ShopGoodsData.GetScoutGoodsBannerBasic(Mathf.RoundToInt(eventDataBasic._magicValue1));
            
            if (scoutGoodsBannerBasic == null) continue;

            bool popular = false;
            // Popular needs a nonzero limit, a count at or over that limit, and a count equal to
            // the maximum; two events at 30 with limit 20 are both flagged.
            if(scoutGoodsBannerBasic._popularLimit != 0 &&
                _ingameEventList[i].GetPopulerCount() >= scoutGoodsBannerBasic._popularLimit &&
                _ingameEventList[i].GetPopulerCount() == popular_count )
            {
                popular = true;
            }

            // The fourth argument true marks a banner backed by a live event; the second pass adds
            // banners with every flag false.
            _bannerInfolist.Add(new ScoutShopSpecialBannerInfo(isNew, popular, isEvnetEnd, true, scoutGoodsBannerBasic));
        }

        List<EventDataBasic> tourChangeTypeEventList = EventData.GetEventDataBasicListByType(EventType.ET_SCOUTTEN_TOURCHANGE);

        for (int t = 0, tmax = tourChangeTypeEventList.Count; t < tmax; ++t)
        {
            bool isFind = false;
            // An event is found when any valid live event carries the same banner code
            // (_magicValue1).
            for (int i = 0, max = _ingameEventList.Count; i < max; ++i)
            {
                EventDataBasic eventDataBasic = EventData.GetEventDataBasicByCode((int)_ingameEventList[i].GetCode());
                if (eventDataBasic == null) continue;
                if (eventDataBasic._eventDataType != (byte)EventType.ET_SCOUTTEN_TOURCHANGE) continue;
                if (eventDataBasic._magicValue1 == 0) continue;

                if(tourChangeTypeEventList[t]._magicValue1 == eventDataBasic._magicValue1)
                {
                    isFind = true;
                }
            }

            if (isFind == false)
            {
                // Events that are not running are listed only when their
                // _notProgressEventDisplayType is nonzero.
                if (tourChangeTypeEventList[t]._notProgressEventDisplayType == 0) continue;
                
                ScoutGoodsBannerBasic scoutGoodsBannerBasic = ShopGoodsData.GetScoutGoodsBannerBasic(Mathf.RoundToInt(tourChangeTypeEventList[t]._magicValue1));
                if (scoutGoodsBannerBasic == null) continue;

                _bannerInfolist.Add(new ScoutShopSpecialBannerInfo(false, false, false, false, scoutGoodsBannerBasic));
            }
        }

        // With no banners at all, neither the page nor the list is refreshed, so whatever was
        // shown before stays.
        if(_bannerInfolist.Count == 0)
            return;

        _bannerInfolist.Sort(Compare);

        SetPage(_bannerInfolist[0]);
        SetList(); 
    }

    /// <summary>
    /// Shows one banner's page: big banner sprite, popular marker, up to the pool size of goods
    /// from its tab, its currency buttons, the icon reveal and the countdown.
    /// </summary>
    private void SetPage(ScoutShopSpecialBannerInfo _info)
    {
        _currentBannerInfo = _info;

        // Hides every pooled currency button first, so SetCurreny reuses them from the start of
        // the pool.
        InActiveCurrencyButtonList();

        _objectBigBanner.SendMessage("ChangeSpriteByPath", _currentBannerInfo._scoutGoodsBannerBasic._bigBannerSet);
        _objectPopularAlarm.SetActive(_currentBannerInfo._isPopular);

        List<GoodsDataBasic> list = ShopGoodsData.GetScoutShopGoodsList();

        if (list == null)
            return;

        _goodsList.Clear();
        int goodsCount = 0;
        for (int i = 0, max = list.Count; i < max; ++i)
        {
            // Only goods whose tab equals the banner's tab are kept.
            if (list[i]._goodsTab != _info._scoutGoodsBannerBasic._goodsTab)
                continue;

            if (goodsCount >= _itemList.Count)
                break;
            
            _goodsList.Add(list[i]);

            // The icons are filled here as well as in SetItemListProcess, which first hides them
            // again and reveals them one at a time.
            _itemList[goodsCount].SetActive(true);
            _itemList[goodsCount].SendMessage("SetGoodsDataBasic", list[i]);
            ++goodsCount;
        }
        _objectBannerItemList.SendMessage("OnSelectItem", _info);

        SetCurreny(_info._scoutGoodsBannerBasic._goodsTab);

        // Stops any reveal still running, so switching pages quickly does not leave two reveals
        // toggling the same icons.
        StopCoroutine("SetItemListProcess");
        StartCoroutine("SetItemListProcess");

        // Runs after the goods are set, so the countdown follows the banner just shown.
        SetCurrentEventDateData();
    }

    /// <summary>
    /// Rebuilds the page from _currentBannerInfo, which SetPage must have set before.
    /// </summary>
    private void SetCurrentPage()
    {
        SetPage(_currentBannerInfo);
    }

    /// <summary>
    /// Picks the live event whose banner code equals the current goods tab; if none matches, no
    /// event is kept.
    /// </summary>
    private void SetCurrentEventDateData()
    {
        if (_currentBannerInfo == null) return;

        _currentEventDateData = null;
        List<EventDateData> eventList = EventDateManager.GetEventListByType(EventType.ET_SCOUTTEN_TOURCHANGE);
        for (int i = 0, max = eventList.Count; i < max; ++i)
        {
            EventDataBasic eventDataBasic = EventData.GetEventDataBasicByCode((int)eventList[i].GetCode());
            if (eventDataBasic == null) continue;
            if (eventDataBasic._magicValue1 == _currentBannerInfo._scoutGoodsBannerBasic._goodsTab)
            {
                _currentEventDateData = eventList[i];
                break;
            }
        }

        // The countdown restarts even when no event matched, and then counts from 0 seconds.
        StopCoroutine("ProcessRemainTime");
        StartCoroutine("ProcessRemainTime");
    }

    private void SetList()
    {
        // SendMessage runs its receiver at once, so the list is already delivered when Initialize
        // is sent.
        _objectBannerItemList.SendMessage("SetList", _bannerInfolist);
        _objectBannerItemList.SendMessage("Initialize");
    }

    /// <summary>
    /// Hides all icons, then each 0.1 seconds activates the next filled slot with flash, scale and
    /// sound. The wait also runs for empty slots, so four slots always take 0.4 seconds.
    /// </summary>
    IEnumerator SetItemListProcess()
    {
        for (int i = 0, max = _itemList.Count; i < max; ++i)
        {
            if(_itemList[i].activeSelf)
                _itemList[i].SetActive(false);
        }

        if (_goodsList.Count > 0)
        {
            for (int i = 0, max = _itemList.Count; i < max; ++i)
            {
                if (i < _goodsList.Count)
                {
                    _itemList[i].SetActive(true);
                    _itemList[i].SendMessage("SetShopType", GameUtil.ParseInt((byte)ShopType.ST_SCOUT));
                    _itemList[i].SendMessage("SetGoodsDataBasic", _goodsList[i]);
                    _itemList[i].SendMessage("OnFlashing");
                    _itemList[i].SendMessage("StartScaleChange");

                    GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._uiScoutCardAction);
                }
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    /// <summary>
    /// Stores the goods for the result callbacks and sends a purchase only if the tab check passes;
    /// eventIndex stays 0 for tabs below 6.
    /// </summary>
    private void OnGoodsBuy(GoodsDataBasic _goodsDataBasic)
    {
        _buyGoodsDataBasic = _goodsDataBasic;

        uint eventIndex = 0;
        if (IsAbleScoutAndRateUpEventLive(_goodsDataBasic, ref eventIndex))
        {
            PurchaseManager.Instance.OnProcess(new ShopRequestData(0, ShopType.ST_SCOUT, _goodsDataBasic, gameObject, OnBuyOkComplete, null, null, eventIndex));
        }
    }

    /// <summary>
    /// Tabs below 6 pass at once and leave _eventIndex untouched. Higher tabs need a live event
    /// whose rounded _magicValue1 equals the tab; its index is written out. If none is found, a
    /// message box is shown and false returned.
    /// </summary>
    private bool IsAbleScoutAndRateUpEventLive(GoodsDataBasic _goodsDataBasic, ref uint _eventIndex)
    {
        if (_goodsDataBasic._goodsTab >= 6) // 카드 스카웃 TAB Index
        {
            List<EventDateData> eventList = EventDateManager.GetEventListByType(EventType.ET_SCOUTTEN_TOURCHANGE);

            for (int i = 0, max = eventList.Count; i < max; ++i)
            {
                EventDataBasic eventDataBasic = EventData.GetEventDataBasicByCode((int)eventList[i].GetCode());
                
                if(eventDataBasic == null)
                {
                    GameUtil.Log("IsAbleScoutAndRateUpEventLive EventDataBasic is Null GoodsTab : " + _goodsDataBasic._goodsTab + " EventDateData Code : " + eventList[i].GetCode());
                    continue;
                }

                // _magicValue1 is a float, so it is rounded before comparing; 7.0 matches tab 7.
                if (_goodsDataBasic._goodsTab != Mathf.RoundToInt(eventDataBasic._magicValue1)) continue;

                // A matching event that is not live does not end the search; the first live match
                // wins.
                if (eventList[i].IsLiveEvent())
                {
                    _eventIndex = eventList[i].GetIndex();
                    return true;
                }
            }

            if (FindObjectManager.instance)
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2513), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            return false;
        }
        return true;
    }

    /// <summary>
    /// Only random-box goods do anything here: the scout effect gets the goods and the purchase
    /// result, and the card-open mission advances by 1. Every other type falls through to the
    /// buy-limit refresh, which runs for all types.
    /// </summary>
    private void OnBuyOkComplete()
    {
        if (_buyGoodsDataBasic == null)
            return;

        switch ((ElementType)_buyGoodsDataBasic._itemType)
        {
            case ElementType.ET_RANDOM_BOX:
                {
                    _objectCharScoutEffect.SetActive(true);
                    _objectCharScoutEffect.SendMessage("SetGoodsData", _buyGoodsDataBasic);
                    _objectCharScoutEffect.SendMessage("SetRandomGoodsBasicList", PurchaseManager.Instance.GetResultGoodsItem());
                    MissionManager.CompleteMission(MissionConditionType.MCT_CARD_OPEN, _buyGoodsDataBasic._itemCode, 1);
                }
                break;
            case ElementType.ET_CHAR:
                {
                }
                break;
            case ElementType.ET_EQUIP:
                {
                }
                break;
            case ElementType.ET_CASH:
                {
                }
                break;
            case ElementType.ET_DUELSWORD:
                {
                }
                break;
            case ElementType.ET_RESOURCES:
                {
                }
                break;
            case ElementType.ET_GOLD:
                {
                }
                break;
            case ElementType.ET_JEWELRY:
                {
                }
                break;
            case ElementType.ET_ESCORTSTONE:
                {
                }
                break;
            case ElementType.ET_ENERGY:
                {
                }
                break;
            case ElementType.ET_MOVEMENT:
                {
                }
                break;
            case ElementType.ET_MEDAL:
                {
                }
                break;
            case ElementType.ET_HONORPOINT:
                {
                }
                break;
            case ElementType.ET_ARENASWORD:
                {
                }
                break;
            case ElementType.ET_NEWSTAR_DUELSWORD:
                {
                }
                break;
            case ElementType.ET_MONSTER_HORN:
                {
                }
                break;
            case ElementType.ET_FREE_SCOUT:
                {
                }
                break;
        }

        UpdateBuyLimitItem();
    }

    /// <summary>
    /// Chooses the message by _buyType, the price element, not by the item bought; types not listed
    /// show nothing.
    /// </summary>
    void OnBuyFailed()
    {   // 구매 실패 추가
        if (_buyGoodsDataBasic == null)
        {
            return;
        }

        ElementType type = (ElementType)_buyGoodsDataBasic._buyType;

        switch (type)
        {
            case ElementType.ET_RESOURCES:
                {   //60463 재료 아이템 이 부족합니다 공용 추가
                    ResourcesBasic _resourceData = ResourcesData.GetResourcesBasicByCode(_buyGoodsDataBasic._buyCode);
                    if (_resourceData != null && FindObjectManager.instance)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData($"{_resourceData._nameNoneBB} {LocalTextData.GetLocalText(237)}", null, MsgBoxType.MSG_TIMECLOSE, 1f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    }

                }
                break;
            case ElementType.ET_GOLD:
            case ElementType.ET_JEWELRY:
            case ElementType.ET_ESCORTSTONE:
            case ElementType.ET_MEDAL:
            case ElementType.ET_HONORPOINT:
                {   //60459 재화 가 부족합니다. 공용 추가.
                    if (FindObjectManager.instance)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetCurrencyMentLack(_buyGoodsDataBasic._buyType), null, MsgBoxType.MSG_TIMECLOSE, 1f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Makes the icons match _goodsList without animation: filled slots get their goods and the
    /// rest are hidden.
    /// </summary>
    private void UpdateItemList()
    {
        for (int i = 0, max = _itemList.Count; i < max; ++i)
        {
            if (i < _goodsList.Count)
            {
                _itemList[i].SetActive(true);
                _itemList[i].SendMessage("SetGoodsDataBasic", _goodsList[i]);
            }
            else
            {
                _itemList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// For each limited goods (_goodsLimitCount nonzero), recomputes _goodsRealCount and removes
    /// the goods once it is sold out, then redraws the icons.
    /// </summary>
    private void UpdateBuyLimitItem()
    {
        for (int i = 0; i < _goodsList.Count; ++i)
        {
            if (_goodsList[i]._goodsLimitCount != 0)
            {
                // Field -1 marks hot-deal goods, whose real count becomes a hot-deal state value
                // instead of a purchase count.
                if (_goodsList[i]._goodsLimitCountField == -1)
                {
                    _goodsList[i]._goodsRealCount = HotDealManager.IsBuyHotDealItem(_goodsList[i]._index) ? (int)HotDealBuyState.HDBS_INACTIVE : (int)HotDealBuyState.HDBS_BUY_INIT;
                }
                else
                {
                    _goodsList[i]._goodsRealCount = ShopBuyLimitManager.GetLimitCount(_goodsList[i]._goodsLimitCountField);
                }

                // Removal applies only to limit fields in the ST_CARD_BUY to ET_DIA_BUY range;
                // other limited goods stay listed.
                if (_goodsList[i]._goodsLimitCountField >= (int)ShopLimitType.ST_CARD_BUY && _goodsList[i]._goodsLimitCountField <= (int)ShopLimitType.ET_DIA_BUY &&
                    _goodsList[i]._goodsRealCount >= _goodsList[i]._goodsLimitCount)
                {
                    _goodsList.RemoveAt(i);
                    // Steps back so the element shifted into index i is checked too; removing
                    // index 1 of 3 moves the old index 2 into slot 1.
                    --i;
                }
            }
        }

        UpdateItemList();
    }

    /// <summary>
    /// Returns the first inactive pooled button, or creates one. The caller must activate it, or
    /// the next call returns the same button.
    /// </summary>
    private GameObject GetCurrencyButton()
    {
        for (int i = 0, max = _currencyButtonList.Count; i < max; ++i)
        {
            if (_currencyButtonList[i].activeSelf) continue;

            return _currencyButtonList[i];
        }

        GameObject currencyButton = GameObject.Instantiate(Resources.Load("Prefabs/GlobalGUI/Button - Currency", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
        currencyButton.transform.parent = _transformCurrencyParent;
        currencyButton.transform.localScale = Vector3.one;
        currencyButton.transform.localPosition = Vector3.zero;
        _currencyButtonList.Add(currencyButton);

        return currencyButton;
    }

    /// <summary>
    /// Packs active buttons one after another from the start position; with gap (-100,0,0) the
    /// second active button lands 100 units left of the first, whatever inactive buttons lie
    /// between them.
    /// </summary>
    private void SetCurrencyButtonPosition()
    {
        Vector3 startPosition = _currencyStartPos;
        for (int i = 0, max = _currencyButtonList.Count; i < max; ++i)
        {
            if (_currencyButtonList[i].activeSelf == false) continue;

            _currencyButtonList[i].transform.localPosition = startPosition;
            startPosition += _currencyGap;
        }
    }

    private void InActiveCurrencyButtonList()
    {
        for (int i = 0, max = _currencyButtonList.Count; i < max; ++i)
        {
            _currencyButtonList[i].SetActive(false);
        }
    }

    /// <summary>
    /// Shop tab entries use _tabIndex one lower than the goods tab, so goods tab 6 shows entries
    /// with _tabIndex 5. Each match activates one button, and the buttons are then laid out in a
    /// row.
    /// </summary>
    private void SetCurreny(int _goodsTab)
    {
        List<TabUseGoods> list = ShopGoodsData.GetTabUseGoodsListByShopType(ShopType.ST_SCOUT, 0);

        for (int i = 0, max = list.Count; i < max; ++i)
        {
            if (list[i]._tabIndex != (_goodsTab - 1))
                continue;

            GameObject currencyObject = GetCurrencyButton();
            currencyObject.SetActive(true);
            currencyObject.SendMessage("SetCurrencyElementCode", GameUtil.ParseInt(list[i]._resourceCode));
            currencyObject.SendMessage("SetCurrencyElementType", GameUtil.ParseInt(list[i]._elementType));
            currencyObject.SendMessage("SetCurrencyShopLink");
        }

        SetCurrencyButtonPosition();
    }

    /// <summary>
    /// Starts the countdown without stopping one that is already running.
    /// </summary>
    private void SetEventPreiod()
    {
        StartCoroutine("ProcessRemainTime");
    }

    /// <summary>
    /// Reads the remaining seconds once, splits them into day, hour, minute and second parts, and
    /// then counts down locally each second, borrowing from the larger units. It ends when the day
    /// part would go below 0, so the last text shown is all zeros.
    /// </summary>
    IEnumerator ProcessRemainTime()
    {
        int _sec = 0;
        int _min = 0;
        int _hour = 0;
        int _day = 0;

        int _remainSec = _currentEventDateData == null ? 0 : _currentEventDateData.GetEventRemainSec();
        
        // Whole days, truncated; 90061 seconds gives 1.
        _day = (int)(_remainSec / 86400.0f);
        if (_day <= 0)
            _day = 0;

        _hour = GameUtil.GetRemainHour(_remainSec);
        if (_hour <= 0)
            _hour = 0;

        _min = GameUtil.GetRemainMin(_remainSec);
        if (_min <= 0)
            _min = 0;

        _sec = GameUtil.GetRemainSec(_remainSec);
        if (_sec <= 0)
            _sec = 0;

        StringBuilder _sb = new StringBuilder();
        while (true)
        {
            _sb.Length = 0;

            if (_day < 0 && _hour < 0 && _min < 0 && _sec < 0) break;

            _sb.Append(LocalTextData.GetLocalText(118)).Append(" : ");
            if (_day < 0 && _hour < 0 && _min <= 0)
            {
                _sb.Append(_sec.ToString()).Append(LocalTextData.GetLocalText(1418));
            }
            else
            {
                // Days appear only when above 0, and seconds only when there are no days.
                if (_day > 0) _sb.Append(_day.ToString()).Append(LocalTextData.GetLocalText(11)).Append(" ");
                _sb.Append(_hour.ToString()).Append(LocalTextData.GetLocalText(10)).Append(" ");
                _sb.Append(_min.ToString()).Append(LocalTextData.GetLocalText(9)).Append(" ");
                if (_day <= 0)
                {
                    _sb.Append(_sec.ToString()).Append(LocalTextData.GetLocalText(8));
                }
            }

            _objectRemainTime.SendMessage("SetText", _sb.ToString());

            yield return new WaitForSeconds(1f);

            // Borrowing: 0 d 1 h 0 m 0 s ticks to second -1, which becomes 59 with minute 59 and
            // hour 0.
            _sec--;

            if (_sec < 0)
            {
                _sec += 60;
                _min--;
                if (_min < 0)
                {
                    _min += 60;
                    _hour--;
                    if (_hour < 0)
                    {
                        _hour += 24;
                        _day--;
                        if (_day < 0)
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resuming restarts the coroutine, so it reads the event's remaining time again instead of the
    /// stale local count.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if(!pause)
            StartCoroutine("ProcessRemainTime");
        else
            StopCoroutine("ProcessRemainTime");
    }
}
