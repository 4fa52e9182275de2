/*
 * Drives the first-purchase package window: three paid packages, an info line and a countdown for
 * the FPT_FIRST package type. Opening and purchasing go through SetData, which fills the
 * containers and calls SetTime. SetTime reads the remaining time, chooses the default or warning
 * look, and restarts the ProcessRemainTime coroutine. That coroutine ticks each second and calls
 * SetTime at every hour rollover. FirstPackageTimeContainer is shared with the day-200 window.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class FirstPackageTimeContainer
{
    /// <summary>
    /// Name of the clip played on the time icon's Animation when this container is selected.
    /// </summary>
    public string _animationClipName;

    public GameObject _objectTimeText;
}

public class FirstPackageWindow : PackageWindowBase
{
    [SerializeField]
    public PackageContainer[] _packageContainers;

    public GameObject _objectInfoText;
    public GameObject _objectLobbyFirstPackageButton;

    public Animation _timeIconAnimation;

    public int _warningHour;

    /// <summary>
    /// Indexed by the FirstPackageTimeType value, so element order must follow that enum.
    /// </summary>
    [SerializeField]
    public FirstPackageTimeContainer[] _packageTimeContainers;

    private FirstPackageTimeType _currentTimeType;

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
            GameObject _objectRightButtonController = FindObjectManager.instance.GetObject("LobbyRightButtonController");
            if (_objectRightButtonController)
            {
                // After a purchase the lobby's right-side buttons are told to recheck themselves,
                // passing 2 as the argument.
                _objectRightButtonController.SendMessage("CheckActiveButton", 2);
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

    private void BuyPackage(PackageIndex _pIndex)
    {
        // Purchases go through only while FPT_FIRST time remains; after that a message box is
        // shown.
        if (PackageManager.GetPackageRemainTimeByPackageType(FestivalPackageType.FPT_FIRST) > 0)
        {
            GoodsDataBasic _goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex((int)_pIndex));

            PurchaseManager.Instance.OnProcess(new ShopRequestData(0, ShopType.ST_NORMAL, _goodsBasic, null, OnBuyComplete, null, null));
        }
        else if (FindObjectManager.instance)
        {
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2526)));
        }
    }

    private void SetData()
    {
        if (_packageContainers == null)
        {
            return;
        }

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
        // Stopping first keeps one countdown running across repeated opens and purchases.
        StopCoroutine("ProcessRemainTime");

        // Unlike the day-200 window, this reads the remaining time by package type and writes
        // nothing back.
        int _remainTime = PackageManager.GetPackageRemainTimeByPackageType(FestivalPackageType.FPT_FIRST);

        // Truncating division: 7199 seconds is 1 hour, so a _warningHour of 2 selects the warning
        // look.
        _currentTimeType = (_remainTime / 3600) < _warningHour ? FirstPackageTimeType.FPTT_WARNING : FirstPackageTimeType.FPTT_DEFAULT;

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

    private void SetInfoText()
    {
        if (_objectInfoText == null)
        {
            return;
        }

        // Every "@" in local text 2524 is replaced by the festival's _magicValue1.
        _objectInfoText.SendMessage("SetText", LocalTextData.GetLocalText(2524).Replace("@", _festivalBasic._magicValue1.ToString()));
    }

    private IEnumerator ProcessRemainTime()
    {
        int _sec = 0;
        int _min = 0;
        int _hour = 0;
        int _day = 0;

        // The remaining time is read once; after that the coroutine counts down locally and clamps
        // negative parts to zero.
        int _remainSec = PackageManager.GetPackageRemainTimeByPackageType(FestivalPackageType.FPT_FIRST);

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

            // The day part appears only when days remain, and the seconds part only when no days
            // remain.
            if (_day > 0)
                _sb.Append(_day).Append(LocalTextData.GetLocalText(11));

            _sb.Append(_hour).Append(LocalTextData.GetLocalText(10));
            _sb.Append(_min).Append(LocalTextData.GetLocalText(9));

            if (_day <= 0)
                _sb.Append(_sec).Append(LocalTextData.GetLocalText(8));

            _packageTimeContainers[(int)_currentTimeType]._objectTimeText.SendMessage("SetText", _sb.ToString());

            yield return new WaitForSeconds(1.0f);

            // Clock-style borrow: at 0 h 0 m 0 s the next tick makes the days negative and ends
            // the loop.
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
                        {
                            break;
                        }
                    }
                    // Runs when the minutes borrow from the hours; SetTime re-reads the time,
                    // refreshes the warning look and restarts this coroutine.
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
        if (pause == false)
        {
            // On resume a fresh countdown starts from the current remaining time instead of the
            // paused counters.
            StartCoroutine("ProcessRemainTime");
        }
        else
        {
            StopCoroutine("ProcessRemainTime");
        }
    }
}
