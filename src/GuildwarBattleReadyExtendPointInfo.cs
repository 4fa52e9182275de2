/*
 * Shows the current castle's point total and a refresh button with a cooldown. A click outside the
 * cooldown requests the castle's battle history, stamps the time and counts the button label down.
 * When the reply arrives, UpdatePointData rewrites the points and restarts the countdown from
 * whatever time is left.
 */
using System.Collections;
using System.Text;
using UnityEngine;

public class GuildwarBattleReadyExtendPointInfo : MonoBehaviour
{
    public UILabel _labelPoint;
    public UILabel _labelButton;

    private GameObject _objectTooltip;
    private GuildWarCastleBasic _currentCastleBasic;
    /// <summary>
    /// DateTime ticks of the last refresh; 0 means no refresh yet, so the plain button text is
    /// shown instead of a countdown.
    /// </summary>
    private long _refreshTick = 0;

    void OnEnable()
    {
        _currentCastleBasic = BattlePlayManager.GetGuildwarCastleBasic();
        UpdatePointData();
    }

    private void UpdatePointData()
    {
        if (_currentCastleBasic == null)
        {
            GameUtil.Log("GuildwarBattleReadyExtendPointInfo _currentCastleBasic null!");

            gameObject.SetActive(false);
            return;
        }

        _labelPoint.text = _currentCastleBasic._point.ToString();

        if (_refreshTick == 0)
        {
            _labelButton.text = LocalTextData.GetLocalText(2996);
        }
        else
        {
            StopCoroutine("ProcessRefreshDelay");
            // Ticks are 100 ns each, so dividing by 10,000,000 gives elapsed seconds; with a 30 s
            // cooldown and 12 s elapsed, the countdown resumes at 18, and Mathf.Max keeps it from
            // going below zero.
            StartCoroutine("ProcessRefreshDelay", Mathf.Max(0, GuildInfoData.GetGuildBattleModeData()._guildBattleReadyRefreshSec - (int)((System.DateTime.Now.Ticks - _refreshTick) / 10000000)));
        }        
    }

    public void RefreshOnClick()
    {
        if (_refreshTick != 0)
        {
            // While still cooling down, a message box is shown and the timestamp stays unchanged.
            if (Mathf.Max(0, GuildInfoData.GetGuildBattleModeData()._guildBattleReadyRefreshSec - (int)((System.DateTime.Now.Ticks - _refreshTick) / 10000000)) > 0)
            {
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2200), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }

                return;
            }
        }

        CastleInfoRefresh();

        _refreshTick = System.DateTime.Now.Ticks;

        StopCoroutine("ProcessRefreshDelay");
        StartCoroutine("ProcessRefreshDelay", GuildInfoData.GetGuildBattleModeData()._guildBattleReadyRefreshSec);
    }

    private void CastleInfoRefresh()
    {
        if (_currentCastleBasic == null)
            return;

        WebServerModule.instance.Request(new GuildwarObjectBattleHistoryRequest(_currentCastleBasic, delegate()
        {
            UpdatePointData();
        }));
    }

    IEnumerator ProcessRefreshDelay(int _seconds)
    {
        StringBuilder _sb = new StringBuilder();

        while (_seconds > 0)
        {
            _sb.Length = 0;
            _sb.Append(_seconds.ToString()).Append(LocalTextData.GetLocalText(8));

            _labelButton.text = _sb.ToString();

            yield return new WaitForSeconds(1.0f);

            _seconds--;
        }

        // Restores the idle button text once the count reaches zero; a start value of 0 or less
        // skips the loop and sets the text at once.
        _labelButton.text = LocalTextData.GetLocalText(2996);
    }

    public void OnClickTooltip()
    {
        if (_objectTooltip == null)
        {
            _objectTooltip = FindObjectManager.instance.GetObject("GuildwarReadyCastleTooltip");
        }

        if (_objectTooltip != null)
        {
            _objectTooltip.SetActive(true);
        }
    }
}
