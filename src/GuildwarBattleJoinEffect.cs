/*
 * Shows a countdown label between two localized texts, restarting the count each time the object
 * is enabled, and hands _objectParent to GuildWarStateCheckManager when the count runs out.
 */
using System.Collections;
using System.Text;
using UnityEngine;

public class GuildwarBattleJoinEffect : MonoBehaviour
{
    public GameObject _objectParent;
    public UILabel _labelRemainSec;
    
    void OnEnable()
    {
        // Stopping by name before starting keeps a re-enable from running two countdowns at once.
        StopCoroutine("CheckNextBattleRemainSec");
        StartCoroutine("CheckNextBattleRemainSec");
    }

    IEnumerator CheckNextBattleRemainSec()
    {
        _labelRemainSec.text = string.Empty;

        StringBuilder _sb = new StringBuilder();
        int _sec = GuildWarManager.GetGlobalTypeRemainSec();
        int _hour = 0;
        int _min = 0;

        string _text1 = LocalTextData.GetLocalText(2938);
        string _text2 = LocalTextData.GetLocalText(2939);

        while (true)
        {
            _sb.Length = 0;
            _sb.Append(_text1).Append(" ");

            _hour = GameUtil.GetRemainHour(_sec);
            _min = GameUtil.GetRemainMin(_sec);
            int _remainSec = GameUtil.GetRemainSec(_sec);

            // Only the two largest non-zero units are shown, or seconds alone, with the second
            // text always appended after the time.
            if (_hour > 0)
            {
                _sb.Append(_hour).Append(LocalTextData.GetLocalText(10));
                _sb.Append(_min).Append(LocalTextData.GetLocalText(9));
            }
            else if (_min > 0)
            {
                _sb.Append(_min).Append(LocalTextData.GetLocalText(9));
                _sb.Append(_remainSec).Append(LocalTextData.GetLocalText(8));
            }
            else
            {
                _sb.Append(_remainSec).Append(LocalTextData.GetLocalText(8));
            }

            _sb.Append(_text2);
            _labelRemainSec.text = _sb.ToString();

            yield return new WaitForSeconds(1.0f);

            // Zero is never shown, because the decrement comes after the wait and a value of 0 or
            // below ends the loop.
            _sec--;

            if (_sec <= 0)
            {
                GuildWarStateCheckManager.Instance.CheckStartGuildWarDateInfo(_objectParent);
                break;
            }
        }
    }
}
