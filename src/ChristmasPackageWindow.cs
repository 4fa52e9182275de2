/*
 * Shows a two-item Christmas package with a live countdown. Opening the window or finishing a
 * purchase fills each container from the goods slot at the same position. SetTime then stores the
 * event's remaining seconds in PackageManager, picks the normal or hurry display by the warning
 * hour, and restarts the ProcessRemainTime coroutine. That coroutine writes a ticking time text
 * once a second and calls SetTime again at each hour boundary. It is stopped on disable and on
 * pause, and restarted on resume.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class ChristmasPackageWindow : PackageWindowBase
{
    [SerializeField]
    public PackageContainer[] _packageContainers;

    [SerializeField]
    public FirstPackageTimeContainer[] _packageTimeContainers;

    // 남은 시간 처리 ( _warningHour 전부터는 Warning 상태로 전환 )
    public int _warningHour;
    /// <summary>
    /// Holds whether the normal or the hurry state is shown; its int value also indexes
    /// _packageTimeContainers, both in SetTime and in the countdown text.
    /// </summary>
    PackageTimeType _currentTimeType;
    public Animation _timeIconAnimation;

    public override void OpenWindow(FestivalDataBasic _basic)
    {
        base.OpenWindow(_basic);
        SetData();
    }

    public override void OpenWindowModal(FestivalDataBasic _basic)
    {
        base.OpenWindowModal(_basic);
        SetData();
    }

    public override void OnBuyComplete()
    {
        base.OnBuyComplete();
        // After a purchase the containers and the countdown are rebuilt, and the lobby button
        // controller is asked to re-check the Christmas package button.
        SetData();
        CheckLobbyPackageButton();
    }

    public void OnClickBuyPackage()
    {
        BuyPackage(PackageIndex.PI_FIRST);
    }

    public void OnClickBuyPackage2()
    {
        BuyPackage(PackageIndex.PI_SECOND);
    }

    /// <summary>
    /// PackageIndex values double as goods slot numbers, so PI_FIRST and PI_SECOND pick the goods
    /// bought by the two buttons.
    /// </summary>
    void BuyPackage( PackageIndex _eIndex )
    {
        // 기간이 끝났는지 다시 진입했을 때 1회 체크
        if (PackageManager.GetPackageRemainTimeByPackageType(FestivalPackageType.FPT_CHRISTMAS) > 0)
        {
            GoodsDataBasic _goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex((int)_eIndex));
            PurchaseManager.Instance.OnProcess(new ShopRequestData(
                0,
                ShopType.ST_NORMAL,
                _goodsBasic,
                null,
                OnBuyComplete,
                null,
                null
                ));
        }
        else
        {
            if ( FindObjectManager.instance )
            {
                FindObjectManager.instance.SetMessageBox( new MessageBoxData(LocalTextData.GetLocalText(2526)
                    , null
                    , MsgBoxType.MSG_SHADOW_OK
                    , 0f
                    , MsgCommandType.MCT_NONE
                    , string.Empty
                    , string.Empty
                    , "GUI1*textbar_char1"
                    ));
            }
        }
    }

    void SetData()
    {
        if (_packageContainers == null)
        {
            return;
        }

        // Container i is paired with goods slot i, so the array order set in the inspector decides
        // which goods each container shows.
        for (int _count = 0; _count < _packageContainers.Length; _count++)
        {
            GoodsDataBasic _goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(_count));
            _packageContainers[_count].SetButton(_goodsBasic);
            _packageContainers[_count].SetLimitText(_goodsBasic);
        }

        SetTime();
    }

    // 남은 시간 처리 -----
    void SetTime()
    {
        // Any running countdown is stopped first, so the restart at the end leaves a single
        // coroutine writing the text.
        StopCoroutine("ProcessRemainTime");

        EventDateData _eventDateData = EventDateManager.GetEventDateData(_festivalBasic._eventType, _festivalBasic._eventCode);
        if (_eventDateData == null)
        {
            return;
        }

        FestivalDataBasic _precessPackageBasic = FestivalData.GetFestivalDataBasicByPackageType((int)FestivalPackageType.FPT_CHRISTMAS);
        if (_precessPackageBasic == null)
        {
            return;
        }

        // The remaining seconds are copied from the event's date data into PackageManager, where
        // ProcessRemainTime reads them back by package index.
        PackageManager.SetPackageRemainTime(_precessPackageBasic._index, (_eventDateData == null ? 0 : _eventDateData.GetEventRemainSec()));
        int _remain         = PackageManager.GetPackageRemainTimeByIndex(_precessPackageBasic._index);
        // Integer division truncates: 7199 seconds gives 1 hour, so with _warningHour 2 the
        // display is already in the hurry state.
        int _remainHour     = _remain / (60 * 60);

        // _warningHour 미만이면 경고 상태.
        _currentTimeType    = (_remainHour < _warningHour ? PackageTimeType.PTT_HURRY : PackageTimeType.PTT_NORMAL);

        if (_currentTimeType == PackageTimeType.PTT_NORMAL)
        {
            // Only the container whose index equals the chosen state's int value is shown, and its
            // clip is played on the shared icon animation; the others are hidden.
            for (int _count = 0; _count < _packageTimeContainers.Length; _count++)
            {
                if (_count == (int)PackageTimeType.PTT_NORMAL)
                {
                    _timeIconAnimation.Stop();
                    _timeIconAnimation.Play(_packageTimeContainers[_count]._animationClipName);
                    _packageTimeContainers[_count]._objectTimeText.SetActive(true);
                }
                else
                {
                    _packageTimeContainers[_count]._objectTimeText.SetActive(false);
                }
            }
        }
        else
        {
            for (int _count = 0; _count < _packageTimeContainers.Length; _count++)
            {
                if (_count == (int)PackageTimeType.PTT_HURRY)
                {
                    _timeIconAnimation.Stop();
                    _timeIconAnimation.Play(_packageTimeContainers[_count]._animationClipName);
                    _packageTimeContainers[_count]._objectTimeText.SetActive(true);
                }
                else
                {
                    _packageTimeContainers[_count]._objectTimeText.SetActive(false);
                }
            }
        }

        StartCoroutine("ProcessRemainTime");
    }

    // [남은 시간] 표시 
    IEnumerator ProcessRemainTime()
    {
        int _second = 0;
        int _minute = 0;
        int _hour = 0;
        int _day = 0;

        FestivalDataBasic _basic = FestivalData.GetFestivalDataBasicByPackageType((int)FestivalPackageType.FPT_CHRISTMAS);
        if (_basic == null)
        {
            yield break;
        }

        int _remainSec = PackageManager.GetPackageRemainTimeByIndex(_basic._index);
        // Whole days are split off first, so 90000 seconds gives 1 day; the hour, minute and
        // second parts come from GameUtil.
        _day        = (int)(_remainSec / (24 * 3600));
        if (_day <= 0)
        {
            _day    = 0;
        }

        _hour       = GameUtil.GetRemainHour(_remainSec);
        if (_hour <= 0)
        {
            _hour   = 0;
        }

        _minute     = GameUtil.GetRemainMin(_remainSec);
        if (_minute <= 0)
        {
            _minute = 0;
        }

        _second     = GameUtil.GetRemainSec(_remainSec);
        if (_second <= 0)
        {
            _second = 0;
        }

        StringBuilder _sb = new StringBuilder();

        while (true)
        {
            _sb.Length      = 0;

            if ( _day < 0 && _hour < 0 && _minute < 0 && _second < 0)
            {
                break;
            }

            // Days appear only when at least one remains, and seconds only when none does, so the
            // text is either days-hours-minutes or hours-minutes-seconds.
            if (_day > 0)
            {
                _sb.Append(_day.ToString()).Append(LocalTextData.GetLocalText(11));
            }

            _sb.Append(_hour.ToString()).Append(LocalTextData.GetLocalText(10));
            _sb.Append(_minute.ToString()).Append(LocalTextData.GetLocalText(9));

            if (_day <= 0)
            {
                _sb.Append(_second.ToString()).Append(LocalTextData.GetLocalText(8));
            }
            _packageTimeContainers[(int)_currentTimeType]._objectTimeText.SendMessage("SetText", _sb.ToString());

            yield return new WaitForSeconds(1);
            
            // A second below zero borrows a minute, a minute below zero borrows an hour, and so
            // on. For example, 0h 0m 0s with 1 day left becomes 0 days 23h 59m 59s. A day below
            // zero ends the loop.
            _second--;
            if (_second < 0)
            {
                _second += 60;
                _minute--;
                if (_minute < 0)
                {
                    _minute += 60;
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

                    // Each time the minutes wrap, which is once per elapsed hour, SetTime re-reads
                    // the event time and may switch the display from normal to hurry.
                    SetTime();
                }
            }
        }

        CheckLobbyPackageButton();
    }// Time 처리 기타 함수 -----

    // 로비에서 처리 
    void CheckLobbyPackageButton()
    {
        if (FindObjectManager.instance)
        {
            GameObject _object = FindObjectManager.instance.GetObject("LobbyRightButtonController");
            if (_object)
            {
                _object.SendMessage("CheckActiveButton", (int)ShopRightButtonType.SRBT_CHRISTMASPAKCAGE);
            }
        }
    }

    /// <summary>
    /// Stops the countdown while the window is hidden; OpenWindow can start it again through
    /// SetData.
    /// </summary>
    void OnDisable()
    {
        StopCoroutine("ProcessRemainTime");
    }

    void OnApplicationPause(bool pause)
    {
        // On resume the countdown restarts and reads the remaining seconds from PackageManager
        // again, rather than continuing from the values held before the pause.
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
