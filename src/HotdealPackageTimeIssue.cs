/*
 * Shows a hot deal package's remaining time as a once-per-second countdown. It also sets the NEW
 * or DEADLINE tag, the text gradient colours and the icon animation from the package's time state.
 * SetHotdealPackageTimeState stores the package and calls SetTime, which applies the state visuals
 * and restarts the ProcessRemainTime coroutine with the remaining seconds. The coroutine counts
 * down locally and calls SetTime again whenever an hour boundary is crossed. When it reaches zero
 * it shows the ended text in deadline colours. Disabling the object or pausing the app stops the
 * countdown; resuming rebuilds it from the package.
 */
using UnityEngine;
using System.Collections;

public class HotdealPackageTimeIssue : MonoBehaviour
{
    public GameObject _objectRemainTime;

    public GameObject _objectTimeIssueNEW;
    public GameObject _objectTimeIssueDEADLINE;
    public Color _normalColorTop;
    public Color _normalColorBot;
    public Color _deadLineColorTop;
    public Color _deadLineColorBot;

    public Animation _timeIconAnimation;
    public string _normalAnimName;
    public string _deadlineAnimName;

    /// <summary>
    /// Package whose state and remaining seconds drive the display; null makes SetTime do nothing
    /// after stopping the countdown.
    /// </summary>
    HotdealPackageBasic _basic;

    System.Text.StringBuilder _sb = new System.Text.StringBuilder();

    private string _dayText = string.Empty;
    private string _hourText = string.Empty;
    private string _minText = string.Empty;
    private string _secText = string.Empty;

    /// <summary>
    /// Localized day, hour, minute and second suffixes are read once and appended after each number
    /// in the countdown text.
    /// </summary>
    void Awake()
    {
        _dayText = LocalTextData.GetLocalText(11);
        _hourText = LocalTextData.GetLocalText(10);
        _minText = LocalTextData.GetLocalText(9);
        _secText = LocalTextData.GetLocalText(8);
    }

    void SetHotdealPackageTimeState(HotdealPackageBasic _hotdealPackageBasic)
    {
        _basic = _hotdealPackageBasic;
        SetTime();
    }

    /// <summary>
    /// Can be called repeatedly: it stops any running countdown, reapplies the state visuals and
    /// starts a new countdown from freshly read remaining seconds.
    /// </summary>
    protected void SetTime()
    {   
        // The coroutine is stopped and started by name, so only one countdown runs at a time.
        StopCoroutine("ProcessRemainTime");

        if (_basic == null)
            return;

        int remaintime = _basic.GetRemainHotDealEndSec();

        switch (_basic.GetPackageTimeState())
        {
            case HotdealPackageState.NONE:
                // NEW, DEADLINE태그를 원하지 않는 경우이니 끈다.
                if (_objectTimeIssueNEW != null)
                {
                    _objectTimeIssueNEW.SetActive(false);
                }

                if (_objectTimeIssueDEADLINE != null)
                {
                    _objectTimeIssueDEADLINE.SetActive(false);
                }

                // 기본 색.
                _objectRemainTime.SendMessage("SetTextTopGradation", _normalColorTop);
                _objectRemainTime.SendMessage("SetTextBottomGradation", _normalColorBot);

                // 애니메이션.
                if (_timeIconAnimation != null)
                {
                    _timeIconAnimation.Stop();
                    _timeIconAnimation.Play(_normalAnimName);
                }
                break;
            case HotdealPackageState.NEW:
                // 필요없으면 꺼놓는다.
                if (_objectTimeIssueDEADLINE != null)
                {
                    _objectTimeIssueDEADLINE.SetActive(false);
                }

                if (_objectTimeIssueNEW != null)
                {
                    // The NEW tag appears only for packages not yet bought; the DEADLINE tag below
                    // follows the same rule.
                    if (!HotDealManager.IsBuyHotDealPackageBasic(_basic._index))
                    {
                        _objectTimeIssueNEW.SetActive(true);
                    }
                    else
                    {
                        _objectTimeIssueNEW.SetActive(false);
                    }
                }

                // 기본 색.
                _objectRemainTime.SendMessage("SetTextTopGradation", _normalColorTop);
                _objectRemainTime.SendMessage("SetTextBottomGradation", _normalColorBot);

                // 애니메이션.
                if (_timeIconAnimation != null)
                {
                    _timeIconAnimation.Stop();
                    _timeIconAnimation.Play(_normalAnimName);
                }

                break;
            case HotdealPackageState.DEADLINE:
                // 필요없으면 꺼놓는다.
                if (_objectTimeIssueNEW != null)
                {
                    _objectTimeIssueNEW.SetActive(false);
                }

                if (_objectTimeIssueDEADLINE != null)
                {
                    if (!HotDealManager.IsBuyHotDealPackageBasic(_basic._index))
                    {
                        _objectTimeIssueDEADLINE.SetActive(true);
                    }
                    else
                    {
                        _objectTimeIssueDEADLINE.SetActive(false);
                    }
                }

                // 마감 임박은 다른 색으로.
                _objectRemainTime.SendMessage("SetTextTopGradation", _deadLineColorTop);
                _objectRemainTime.SendMessage("SetTextBottomGradation", _deadLineColorBot);

                // 애니메이션.
                if (_timeIconAnimation != null)
                {
                    _timeIconAnimation.Stop();
                    _timeIconAnimation.Play(_deadlineAnimName);
                }
                break;
        }

        // Started even for the NONE state, so the remaining time is shown regardless of tags.
        StartCoroutine("ProcessRemainTime", remaintime);
    }

    IEnumerator ProcessRemainTime(int _remainSec)
    {
        int _sec = 0;
        int _min = 0;
        int _hour = 0;
        int _day = 0;

        // Truncating division by 86400 seconds; for example, 200000 seconds gives 2 days. Negative
        // parts are clamped to 0 below.
        _day = (int)(_remainSec / (1f * 60f * 60f * 24f));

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

        while (true)
        {
            _sb.Length = 0;

            // All parts at zero means the deal has ended, including when the countdown starts with
            // nothing remaining.
            if (_day <= 0 && _hour <= 0 && _min <= 0 && _sec <= 0)
            {
                if (_objectTimeIssueNEW != null)
                {
                    _objectTimeIssueNEW.SetActive(false);
                }

                if (_objectTimeIssueDEADLINE != null)
                {
                    _objectTimeIssueDEADLINE.SetActive(false);
                }

                // 종료되면 색상 붉게해주고...
                _objectRemainTime.SendMessage("SetTextTopGradation", _deadLineColorTop);
                _objectRemainTime.SendMessage("SetTextBottomGradation", _deadLineColorBot);

                // 종료 라고 표시해주고...
                _objectRemainTime.SendMessage("SetText",
                    LocalTextData.GetLocalText(1613));

                // 애니메이션 종료.
                if (_timeIconAnimation != null)
                {
                    _timeIconAnimation.Stop();
                }

                // 종료.
                break;
            }

            // Days appear only when positive. Hours and minutes are always shown, and seconds only
            // under one day, so 2 days 3 hours 4 minutes shows no seconds.
            if (_day > 0)
                _sb.Append(_day.ToString()).Append(_dayText);
            
            _sb.Append(_hour.ToString()).Append(_hourText);
            _sb.Append(_min.ToString()).Append(_minText);


            if( _day <= 0 )
                _sb.Append(_sec.ToString()).Append(_secText);

            _objectRemainTime.SendMessage("SetText",
                _sb.ToString());

            yield return new WaitForSeconds(1f);
            // Borrows downward. For example, 0 h 3 m 0 s becomes 0 h 2 m 59 s, and 1 h 0 m 0 s
            // becomes 0 h 59 m 59 s.
            _sec--;

            if (_sec < 0)
            {
                _sec += 60;
                _min -= 1;

                if (_min < 0)
                {
                    _min += 60;
                    _hour -= 1;

                    if (_hour < 0)
                    {
                        _hour += 24;
                        _day -= 1;

                        if (_day < 0)
                        {
                            break;
                        }
                    }

                    // Runs only when the minute borrow also borrowed an hour. It re-reads the
                    // state and remaining seconds from the package, which may switch the tags,
                    // colours and animation, and restarts the countdown.
                    SetTime();
                }
            }
        }
    }

    /// <summary>
    /// Stops the countdown while hidden; a later SetHotdealPackageTimeState or resume starts it
    /// again.
    /// </summary>
    void OnDisable()
    {
        StopCoroutine("ProcessRemainTime");
    }

    /// <summary>
    /// On resume, the countdown restarts from the package's own remaining seconds instead of
    /// continuing the local count; on pause it stops.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            SetTime();
        }
        else
        {
            StopCoroutine("ProcessRemainTime");
        }
    }
}
