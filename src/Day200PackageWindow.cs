/*
 * Drives a time-limited shop window with three paid packages and one free package, plus a
 * countdown that keeps running while the window is shown. Opening or finishing a purchase goes
 * through SetData, which fills the package containers and then calls SetTime. SetTime stores and
 * reads the event's remaining seconds, picks a default or warning look, and restarts the
 * ProcessRemainTime coroutine. The coroutine ticks once a second and calls SetTime again at each
 * hour rollover. Buying and claiming are allowed only while the remaining time for FPT_DAY_MEMORY
 * is above zero.
 */
using System.Collections;
using System.Text;

using UnityEngine;
using UnityEngine.Events;

public class Day200PackageWindow : PackageWindowBase
{
    [SerializeField]
    public PackageContainer _freePackageContainer;

    [SerializeField]
    public PackageContainer[] _packageContainers;

    public GameObject _objectInfoText;

    /// <summary>
    /// Threshold in whole hours below which the warning look is used.
    /// </summary>
    public int _warningHour;

    public Animation _timeIconAnimation;

    /// <summary>
    /// Indexed by the PackageTimeType value, so element order in the inspector must follow that
    /// enum.
    /// </summary>
    [SerializeField]
    public FirstPackageTimeContainer[] _packageTimeContainers;

    /// <summary>
    /// Picks which time container's text object the coroutine writes into.
    /// </summary>
    private PackageTimeType _currentTimeType;

    public override void OpenWindow(FestivalDataBasic _basic)
    {
        base.OpenWindow(_basic);

        SetData();

        SetInfoText();
    }

    public override void OpenWindowModal(FestivalDataBasic _basic)
    {
        base.OpenWindowModal(_basic);

        SetData();

        SetInfoText();
    }

    public override void OnBuyComplete()
    {
        base.OnBuyComplete();

        SetData();

        if (FindObjectManager.instance)
        {
            // After a purchase the lobby's right-side buttons are told to recheck themselves,
            // passing 3 as the argument.
            GameObject _objectRightButtonController = FindObjectManager.instance.GetObject("LobbyRightButtonController");
            if (_objectRightButtonController)
            {
                _objectRightButtonController.SendMessage("CheckActiveButton", 3);
            }
        }
    }

    public void OnClickBuyLeftPackage()
    {
        BuyPackage(PackageIndex.PI_FIRST);
    }

    public void OnClickBuyCenterPackage()
    {
        BuyPackage(PackageIndex.PI_SECOND);
    }

    public void OnClickBuyRightPackage()
    {
        BuyPackage(PackageIndex.PI_THIRD);
    }

    public void OnClickGetFreePackage()
    {
        // The free claim is gated by the same remaining-time check as paid purchases; once time
        // runs out, a message box is shown instead of sending the request.
        if (PackageManager.GetPackageRemainTimeByPackageType(FestivalPackageType.FPT_DAY_MEMORY) > 0)
        {
            GoodsDataBasic _freeGoodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetFreeGoodsIndex(0));

            // OnBuyComplete is the server callback, so the window redraws only after the claim
            // succeeds.
            WebServerModule.instance.Request(new FestivalFreeItemRequest(_festivalBasic._index, 0, _freeGoodsBasic, OnBuyComplete));
        }
        else if (FindObjectManager.instance)
        {
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2417)));
        }
    }

    private void SetInfoText()
    {
        if (_objectInfoText == null)
        {
            return;
        }
        _objectInfoText.SendMessage("SetText", LocalTextData.GetLocalText(2712));
    }

    private void BuyPackage(PackageIndex _eIndex)
    {
        if (PackageManager.GetPackageRemainTimeByPackageType(FestivalPackageType.FPT_DAY_MEMORY) > 0)
        {
            // The PackageIndex value cast to int is the goods slot passed to GetGoodsIndex, so
            // left, center and right buttons use slots 0, 1 and 2.
            GoodsDataBasic _goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex((int)_eIndex));

            PurchaseManager.Instance.OnProcess(new ShopRequestData(0, ShopType.ST_NORMAL, _goodsBasic, null, OnBuyComplete, null, null));
        }
        else if (FindObjectManager.instance)
        {
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2526)));
        }
    }

    private void SetData()
    {
        // Only the paid-container array is null-checked; the free container is used without a
        // check.
        if (_packageContainers == null)
        {
            return;
        }

        GoodsDataBasic _freeGoodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetFreeGoodsIndex(0));

        _freePackageContainer.SetButton(_freeGoodsBasic);

        // Container i is filled from goods slot i, so container order in the inspector must match
        // goods slot order.
        for (int i = 0; i < _packageContainers.Length; ++i)
        {
            GoodsDataBasic _goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(i));

            _packageContainers[i].SetButton(_goodsBasic);
            _packageContainers[i].SetLimitText(_goodsBasic);
        }

        SetTime();
    }

    private void SetTime()
    {
        // Stopping first keeps a single countdown running, even though SetTime runs on every open
        // and every purchase.
        StopCoroutine("ProcessRemainTime");

        EventDateData _eventDateData = EventDateManager.GetEventDateData(_festivalBasic._eventType, _festivalBasic._eventCode);
        // When the event date or the festival entry is missing, SetTime returns after the stop, so
        // no countdown runs and the time text is left as it was.
        if (_eventDateData == null)
        {
            return;
        }

        FestivalDataBasic _basic = FestivalData.GetFestivalDataBasicByPackageType(21);
        if (_basic == null)
        {
            return;
        }

        // The event's remaining seconds are written into PackageManager under the festival's
        // index, then read back as the value used for the rest of this method.
        PackageManager.SetPackageRemainTime(_basic._index, _eventDateData == null ? 0 : _eventDateData.GetEventRemainSec());

        int _remainTime = PackageManager.GetPackageRemainTimeByIndex(_basic._index);

        // Integer division truncates, so 10799 seconds counts as 2 hours; with _warningHour set to
        // 3, that gives the warning look.
        _currentTimeType = (_remainTime / 3600) < _warningHour ? PackageTimeType.PTT_WARNING : PackageTimeType.PTT_DEFAULT;

        // Only the container matching the current time type is shown and has its clip played; all
        // others are hidden.
        for (int i = 0; i < _packageTimeContainers.Length; ++i)
        {
            if (i == (int)_currentTimeType)
            {
                _timeIconAnimation.Stop();
                _timeIconAnimation.Play(_packageTimeContainers[i]._animationClipName);

                _packageTimeContainers[i]._objectTimeText.SetActive(true);
            }
            else
            {
                _packageTimeContainers[i]._objectTimeText.SetActive(false);
            }
        }

        StartCoroutine("ProcessRemainTime");
    }

    private IEnumerator ProcessRemainTime()
    {
        int _sec = 0;
        int _min = 0;
        int _hour = 0;
        int _day = 0;

        FestivalDataBasic _basic = FestivalData.GetFestivalDataBasicByPackageType(21);

        if (_basic == null)
        {
            yield break;
        }

        // The coroutine reads the stored remaining time once at start and then counts down
        // locally. Negative parts from the GameUtil helpers are clamped to zero.
        int _remainSec = PackageManager.GetPackageRemainTimeByIndex(_basic._index);

        _day = (int)(_remainSec / 86400f);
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

            if (_day < 0 && _hour < 0 && _min < 0 && _sec < 0)
            {
                break;
            }

            // Days are shown only when at least one remains, and seconds are shown only when none
            // remain. So a long countdown reads as days, hours and minutes, and the last day adds
            // seconds.
            if (_day > 0)
                _sb.Append(_day).Append(LocalTextData.GetLocalText(11));

            _sb.Append(_hour).Append(LocalTextData.GetLocalText(10));
            _sb.Append(_min).Append(LocalTextData.GetLocalText(9));

            if (_day <= 0)
                _sb.Append(_sec).Append(LocalTextData.GetLocalText(8));

            _packageTimeContainers[(int)_currentTimeType]._objectTimeText.SendMessage("SetText", _sb.ToString());

            yield return new WaitForSeconds(1.0f);

            // Each decrement borrows like a clock: from 0 h 1 m 0 s, the seconds go to -1, become
            // 59, and the minutes drop to 0.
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
                        // Once the days go negative the countdown has passed zero, so the loop
                        // ends and the last text shown stays on screen.
                        if (_day < 0)
                        {
                            break;
                        }
                    }
                    // Reached each time the minutes borrow from the hours. SetTime re-reads the
                    // remaining time, updates the warning state and starts a fresh countdown.
                    SetTime();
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
        // On resume the countdown starts over and reads the remaining time from PackageManager
        // again, rather than continuing the old counters.
        if (pause == false)
        {
            StartCoroutine("ProcessRemainTime");
        }
        else
        {
            StopCoroutine("ProcessRemainTime");
        }
    }
}
