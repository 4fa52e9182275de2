/*
 * A monthly legend package window: it shows the package prefab for the active event, the purchase
 * container, and a per-second countdown to the event's end. Opening or finishing a purchase calls
 * SetPackage and then SetData. SetPackage swaps the prefab and NPC only when the event code
 * changes. SetData refreshes the purchase container and starts the ProcessRemainTime coroutine.
 * Purchases are refused with a message when the festival's event is not running. The countdown
 * stops when the window is disabled or the app pauses, and restarts from fresh data on resume.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class MonthlyLegendPackageWindow : PackageWindowBase
{
    [SerializeField]
    private PackageContainer _packageContainer;

    public GameObject _objectEventPeriod;

    public Transform _transformPrefabParent;

    /// <summary>
    /// Event whose prefab is currently shown; 0 means none has been shown yet.
    /// </summary>
    private int             _currentEventCode = 0;
    /// <summary>
    /// The package prefab instance parented under _transformPrefabParent; replacements hide the old
    /// one.
    /// </summary>
    private GameObject      _objectPrefab     = null;

    public override void Init()
    {
        base.Init();
    }

    public override void OpenWindow(FestivalDataBasic _basic)
    {
        base.OpenWindow(_basic);

        SetPackage(_basic._eventCode);
        SetData();
    }

    public override void OpenWindowModal(FestivalDataBasic _basic)
    {
        base.OpenWindowModal(_basic);

        SetPackage(_basic._eventCode);
        SetData();
    }

    public override void OnBuyComplete()
    {
        base.OnBuyComplete();

        // Passing the stored code, which already matches, leaves the prefab and NPC untouched and
        // only refreshes the container and countdown.
        SetPackage(_currentEventCode);
        SetData();
    }

    public void OnClickBuyPackage()
    {
        // An event code of 0 skips the running-event check and goes straight to purchase.
        if(_festivalBasic._eventCode != 0)
        {
            bool _bFlag = EventDateManager.IsEventCheckByTypeAndCode((int)EventType.ET_REFRESH_BY_PACKAGE, (uint)_festivalBasic._eventCode);
            if(!_bFlag && FindObjectManager.instance != null)
            {
                // The message box is given this window's object, and the purchase does not
                // proceed.
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1562), 
                                                                            gameObject, 
                                                                            MsgBoxType.MSG_BASE, 
                                                                            0, 
                                                                            MsgCommandType.MCT_NONE, 
                                                                            string.Empty, 
                                                                            string.Empty, 
                                                                            "GUI1*textbar_char1"));

                return;
            }
        }

        GoodsDataBasic _basic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(0));

        PurchaseManager.Instance.OnProcess(new ShopRequestData(0, 
                                                               ShopType.ST_NORMAL, 
                                                               _basic, 
                                                               null, 
                                                               OnBuyComplete, 
                                                               null, 
                                                               null, 
                                                               0));
    }


    private void OnCloseMessageBox()
    {
        // Closes through the owner when one is set, otherwise through this window's own object.
        if(_objectOwner != null)
        {
            _objectOwner.SendMessage("OnClose");
        }
        else
        {
            gameObject.SendMessage("OnClose");
        }
    }

    private void SetPackage(int _eventCode)
    {
        // A code of 0 leaves the current prefab and NPC as they are.
        if(_eventCode == 0)
        {
            return;
        }

        PackageInfoDataBasic _basic = PackageInfoData.GetInfoDataByEventCode(_eventCode);
        if(_basic == null)
        {
            GameUtil.Log("PackageInfoDataBasic is null EventCode : " + _eventCode);
            return;
        }

        // Rebuilding happens only on a change, so reopening with the same event keeps the existing
        // prefab.
        if(_currentEventCode != _eventCode)
        {
            CheckPackagePrefab(_eventCode);
            SetNpc(_basic._npcName);
        }
    }

    private void SetData()
    {
        if (_packageContainer == null)
        {
            return;
        }

        GoodsDataBasic goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(0));

        _packageContainer.SetButton(goodsBasic);
        _packageContainer.SetLimitText(goodsBasic);

        SetEventPreiod();
    }

    private void CheckPackagePrefab(int _eventCode)
    {
        // The first call simply creates a prefab. Later calls hide the old instance before
        // creating another, but only if an event had already been shown.
        if(_objectPrefab == null)
        {
            _objectPrefab = CreatePackagePrefab();
        }
        else if(_currentEventCode != 0)
        {
            _objectPrefab.SetActive(false);
            _objectPrefab = CreatePackagePrefab();
        }

        // Recorded even if CreatePackagePrefab returned null, so the same code will not trigger
        // another attempt.
        _currentEventCode = _eventCode;
    }

    private void SetNpc(string _npcName)
    {
        if (_objectNpc != null)
        {
            _objectNpc.SetActive(true);
            _objectNpc.SendMessage("SetNpc", _npcName);
        }
    }

    private GameObject CreatePackagePrefab()
    {
        // The prefab comes from the first monthly-legend festival entry whose event is active now,
        // not from the event code passed to SetPackage.
        List<FestivalDataBasic> basic = FestivalData.GetFestivalDataBasicListByPackageType((int)FestivalPackageType.FPT_MONTHLY_LEGEND_PRODUCT);
        for(int i = 0; i < basic.Count; ++i)
        {
            int _eventCode = basic[i]._eventCode;
            if(_eventCode == 0)
            {
                // Entries without an event code are skipped.
                continue;
            }

            if(!EventDateManager.IsEventCheckByTypeAndCode((int)EventType.ET_REFRESH_BY_PACKAGE, (uint)_eventCode))
            {
                continue;
            }

            PackageInfoDataBasic _infoDataBasic = PackageInfoData.GetInfoDataByEventCode(basic[i]._eventCode);

            // Bundle loaded from the prefab name of that event's package info, then attached and
            // shown under the parent.
            GameObject _objectPrefab = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, _infoDataBasic._prefabName);
            _objectPrefab.transform.parent = _transformPrefabParent;
            _objectPrefab.transform.localScale = Vector3.one;
            _objectPrefab.transform.localPosition = Vector3.zero;
            _objectPrefab.SetActive(true);

            return _objectPrefab;
        }

        // No running event was found, so null is returned and the caller stores it.
        GameUtil.Log("GameObject is null Invaild Event");
        return null;
    }

    private void SetEventPreiod()
    {
        // Started by string name so OnDisable and OnApplicationPause can stop it by the same name.
        StartCoroutine("ProcessRemainTime");
    }

    private IEnumerator ProcessRemainTime()
    {
        int _sec = 0;
        int _min = 0;
        int _hour = 0;
        int _day = 0;

        EventDateData eventData = EventDateManager.GetEventDateData(_festivalBasic._eventType, _festivalBasic._eventCode);
        if(eventData == null)
        {
            // Without event data no countdown text is written.
            yield break;
        }
        int _remainSec = eventData == null ? 0 : eventData.GetEventRemainSec();

        // 일 처리
        _day = (int)(_remainSec / (float)GameDefine.SEC_DAY);
        if (_day <= 0)
        {
            _day = 0;
        }

        // 시 처리
        _hour = GameUtil.GetRemainHour(_remainSec);
        if (_hour <= 0)
        {
            _hour = 0;
        }

        // 분 처리
        _min = GameUtil.GetRemainMin(_remainSec);
        if (_min <= 0)
        {
            _min = 0;
        }

        // 초 처리
        _sec = GameUtil.GetRemainSec(_remainSec);
        if (_sec <= 0)
        {
            _sec = 0;
        }

        StringBuilder _sb = new StringBuilder();

        while (true)
        {
            // Reuses one builder and clears it every tick.
            _sb.Length = 0;

            if (_day < 0 && _hour < 0 && _min < 0 && _sec < 0)
            {
                break;
            }

            _sb.Append(LocalTextData.GetLocalText((int)FixLocalIndex.FLD_PERIOD)).Append(" : ");

            if (_day < 0 && _hour < 0 && _min <= 0)
            {
                _sb.Append(_sec.ToString()).Append(LocalTextData.GetLocalText((int)FixLocalIndex.FLD_ABOUT_SOON));
            }
            else
            {
                // The day count appears only when positive. Hours and minutes are always shown,
                // and seconds are added only when less than a day remains.
                if (_day > 0)
                {
                    _sb.Append(_day.ToString()).Append(LocalTextData.GetLocalText((int)FixLocalIndex.FLD_REMAIN_DAY)).Append(" ");
                }

                _sb.Append(_hour.ToString()).Append(LocalTextData.GetLocalText((int)FixLocalIndex.FLD_HOUR)).Append(" ");
                _sb.Append(_min.ToString()).Append(LocalTextData.GetLocalText((int)FixLocalIndex.FLD_MIN)).Append(" ");

                if (_day <= 0)
                {
                    _sb.Append(_sec.ToString()).Append(LocalTextData.GetLocalText((int)FixLocalIndex.FLD_SEC));
                }
            }

            // The text is written once per second, after which the counters are ticked down.
            _objectEventPeriod.SendMessage("SetText", _sb.ToString());

            yield return new WaitForSeconds(1f);

            _sec -= 1;

            // Borrowing chain: seconds wrap by SEC_MIN and take a minute, minutes wrap and take an
            // hour, and hours wrap by TIME_24 and take a day. For example, 0d 0h 1m 0s becomes 0d
            // 0h 0m (SEC_MIN - 1)s.
            if (_sec < 0)
            {
                _sec += GameDefine.SEC_MIN;
                _min -= 1;
                if (_min < 0)
                {
                    _min += GameDefine.SEC_MIN;
                    _hour -= 1;
                    if (_hour < 0)
                    {
                        _hour += GameDefine.TIME_24;
                        _day -= 1;

                        if (_day < 0)
                        {
                            // Stops once the day count underflows, leaving the last text on
                            // screen.
                            break;
                        }
                    }
                }
            }
        }
    }

    private void OnDisable()
    {
        StopCoroutine("ProcessRemainTime");
    }

    private void OnApplicationPause(bool pause)
    {
        // Resuming restarts the countdown from GetEventRemainSec, so time spent paused is taken
        // into account.
        if (!pause)
        {
            StartCoroutine("ProcessRemainTime");
        }
        else
        {
            StopCoroutine("ProcessRemainTime");
        }
    }
}
