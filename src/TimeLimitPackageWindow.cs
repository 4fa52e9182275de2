/*
 * Adds a live countdown to package windows whose festival is tied to an event date. SetTime stores
 * the event's remaining seconds in PackageManager and picks the normal or warning display. It
 * plays that display's animation, shows only its time text, and restarts ProcessRemainTime.
 * ProcessRemainTime splits the stored time into days, hours, minutes and seconds and rewrites the
 * text once a second.
 */
using UnityEngine;
using System.Collections;

public class TimeLimitPackageWindow : PackageWindowBase
{
    public int _warningHour;
    public Animation _timeIconAnimation;

    [SerializeField]
    public PackageTimeContainer[] _packageTimeContainers;

    /// <summary>
    /// Cast to int to index _packageTimeContainers, so that array needs an entry at the index of
    /// each chosen type.
    /// </summary>
    private PackageTimeType _currentTimeType = PackageTimeType.PTT_NORMAL;

    #region [ GUI Override ]
    public override void OpenWindow(FestivalDataBasic _basic)
    {
        base.OpenWindow(_basic);

        SetTime();
    }

    public override void OpenWindowModal(FestivalDataBasic _basic)
    {
        base.OpenWindowModal(_basic);

        SetTime();
    }

    public override void OnBuyComplete()
    {
        base.OnBuyComplete();

        SetTime();
    }
    #endregion

    protected void SetTime()
    {
        // 알림 시간 이전으로 시간 변경 때문에 호출
        StopCoroutine("ProcessRemainTime");

        EventDateData Ed = EventDateManager.GetEventDateData(_festivalBasic._eventType, _festivalBasic._eventCode);

        if (Ed == null)
        {
            return;
        }

        PackageManager.SetPackageRemainTime(_festivalBasic._index, Ed == null ? 0 : Ed.GetEventRemainSec());

        int remainSec = PackageManager.GetPackageRemainTimeByIndex(_festivalBasic._index);

        // Integer division counts only whole hours. With _warningHour 3, two full hours plus part
        // of a third still shows the warning display.
        _currentTimeType = ((remainSec / MiniGameDefine.ONE_HOUR_TO_SEC) < _warningHour) ? PackageTimeType.PTT_WARNING : PackageTimeType.PTT_NORMAL;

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
        int sec = 0;
        int min = 0;
        int hour = 0;
        int day = 0;

        int remainSec = PackageManager.GetPackageRemainTimeByIndex(_festivalBasic._index);

        // 일 별로 나머지 초 계산
        day = (int)(remainSec / 86400f);  // (60 * 60 * 24)
        if (day <= 0)
        {
            day = 0;
        }

        hour = GameUtil.GetRemainHour(remainSec);
        if (hour <= 0)
        {
            hour = 0;
        }

        min = GameUtil.GetRemainMin(remainSec);
        if (min <= 0)
        {
            min = 0;
        }

        sec = GameUtil.GetRemainSec(remainSec);
        if (sec <= 0)
        {
            sec = 0;
        }

        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        while (true)
        {
            sb.Length = 0;

            if (day < 0 && hour < 0 && min < 0 && sec < 0)
            {
                break;
            }

            // Days appear only when positive, and seconds only when no days remain.
            if (day > 0)
            {
                sb.Append(day.ToString()).Append(LocalTextData.GetLocalText(11));
            }

            sb.Append(hour.ToString()).Append(LocalTextData.GetLocalText(10));
            sb.Append(min.ToString()).Append(LocalTextData.GetLocalText(9));

            if (day <= 0)
            {
                sb.Append(sec.ToString()).Append(LocalTextData.GetLocalText(8));
            }

            _packageTimeContainers[(int)_currentTimeType]._objectTimeText.SendMessage("SetText", sb.ToString());

            yield return new WaitForSeconds(1.0f);

            // Counts down by borrowing: seconds below 0 wrap up by 60 and take a minute, and so on
            // through hours and days. The loop ends when days would go negative.
            --sec;

            if (sec < 0)
            {
                sec += 60;

                --min;

                if (min < 0)
                {
                    min += 60;

                    --hour;

                    if (hour < 0)
                    {
                        hour += 24;
                        --day;

                        if (day < 0)
                        {
                            break;
                        }
                    }

                    // On each hour rollover, SetTime re-reads the event time, may switch to the
                    // warning display and restarts the countdown from the refreshed value.
                    SetTime(); // hour체크하며 알림 시간 이전으로 돌아가면  남은 시간 설정 변경을 위해
                }
            }
        }
    }

    /// <summary>
    /// 윈도우가 닫힐 때
    /// </summary> 
    void OnDisable()
    {
        StopCoroutine("ProcessRemainTime");
    }

    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            // Resuming restarts the countdown from the seconds stored in PackageManager; this
            // class does not re-read the event time here.
            StartCoroutine("ProcessRemainTime");
        }
        else
        {
            StopCoroutine("ProcessRemainTime");
        }
    }
}
