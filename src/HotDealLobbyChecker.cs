/*
 * Shows how long the current hot deal has left in a label and refreshes it once per second while
 * the object is enabled. OnEnable starts the refresh coroutine and OnDisable stops all coroutines.
 * When the app resumes from pause, the loop is stopped and started again one frame later.
 */
using System.Text;
using UnityEngine;

public class HotDealLobbyChecker : MonoBehaviour
{
    public UILabel _labelRemainTime;
    void OnEnable()
    {
        StartCoroutine("HotDealRemainSecCheckProcess");
    }

    /// <summary>
    /// Unity passes false here when the app resumes, so this branch runs on resume.
    /// </summary>
    void OnApplicationPause(bool _pause)
    {
        if (_pause == false)
        {
            StopAllCoroutines();
            StartCoroutine("AfterApplicationPause");
        }
    }

    System.Collections.IEnumerator AfterApplicationPause()
    {

        yield return null;
        StartCoroutine("HotDealRemainSecCheckProcess", (float)HotDealManager.GetRemainHotDealEndSec());

    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    System.Collections.IEnumerator HotDealRemainSecCheckProcess()
    {
        StringBuilder _sb = new StringBuilder();
        while (true)
        {
            float _sec = HotDealManager.GetRemainHotDealEndSec();
            _sb.Length = 0;
            // The cast applies to _sec before the division, so fractions are dropped: 90000
            // seconds gives 1 day. Any positive day count shows days only.
            int _remainDay = (int)_sec / (3600 * 24);
            if (_remainDay > 0)
            {
                _sb.Append(_remainDay.ToString()).Append(LocalTextData.GetLocalText(11)).Append(" ").Append(LocalTextData.GetLocalText(1116));
            }
            else
            {
                // Example: 7265 seconds gives hour 2 and minute 1, which the two custom formats
                // write as "02 : 01". Under one minute, text 1418 takes the place of the number.
                int _remainHour = (int)_sec % (3600 * 24) / 3600;
                int _remainMin = (int)_sec % (3600) / 60;
                if (_remainHour == 0)
                {
                    if (_remainMin == 0)
                        _sb.Append(LocalTextData.GetLocalText(1418)).Append(" ").Append(LocalTextData.GetLocalText(1116));
                    else
                        _sb.Append(_remainMin.ToString()).Append(LocalTextData.GetLocalText(9)).Append(" ").Append(LocalTextData.GetLocalText(1116));
                }
                else
                    _sb.Append((_remainHour).ToString("00 :")).Append((_remainMin).ToString(" 00")).Append(" ").Append(LocalTextData.GetLocalText(1116));
            }
            _labelRemainTime.text = _sb.ToString();
            yield return new WaitForSeconds(1);

        }
    }
}
