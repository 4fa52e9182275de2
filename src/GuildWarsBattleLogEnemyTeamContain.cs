/*
 * When the enemy tab is selected, it refreshes the enemy guild's battle log from the server at
 * most once per configured refresh interval and otherwise reuses the cached list. OnUpdateLog then
 * shows either an empty-list marker or the remaining attack count together with the list of
 * entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildWarsBattleLogEnemyTeamContain : MonoBehaviour
{
    public GameObject _objectItemList;
    public GameObject _objectAttackCount;
    public GameObject _objectNoneList;

    private long _refreshTick = 0;

    void SelectWindow()
    {
        _objectItemList.SetActive(false);
        _objectAttackCount.SetActive(false);

        // When the enemy guild index is 0, IsSyncTick is never reached, so the refresh timestamp
        // stays unchanged and the cached data is shown.
        if ( GuildWarManager.GetEnemyGuildIndex() != 0 && IsSyncTick() )
        {
            WebServerModule.instance.Request(new GuildwarBattleHistoryRequest(GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex(), GuildWarManager.GetEnemyGuildIndex(), OnUpdateLog));
        }
        else
        {
            OnUpdateLog();
        }
    }

    bool IsSyncTick()
    {
        if (_refreshTick != 0)
        {
            // Remaining seconds are the refresh interval minus the seconds since the last request.
            // With 30 s and 12 s elapsed, 18 remain and no request is made; at 30 s elapsed, 0
            // remain and a new request is allowed.
            if (Mathf.Max( 0, GuildInfoData.GetGuildBattleModeData()._guildBattleLogRefreshSec - (int)(( System.DateTime.Now.Ticks - _refreshTick) / System.TimeSpan.TicksPerSecond ) )> 0)
            {
                return false;
            }
        }

        _refreshTick = System.DateTime.Now.Ticks;

        return true;
    }

    void OnUpdateLog()
    {
        List<GuildwarBattleHistoryBasic> _guildBattleHistoryBasicList = GuildwarMapManager.GetGuildwarBattleHistoryBasicListByGuildIndex(GuildWarManager.GetEnemyGuildIndex());

        int _totalAttackCount = GuildWarManager.GetGuildwarMaxAttackCount();
        int _remindCount = _totalAttackCount;

        for (int i = 0, iMax = _guildBattleHistoryBasicList.Count; i < iMax; ++i)
        {
            _remindCount -= _guildBattleHistoryBasicList[i].GetHistory().Count;
        }

        if (_guildBattleHistoryBasicList.Count == 0)
        {
            _objectNoneList.SetActive(true);
            
            _objectItemList.SetActive(false);
            _objectAttackCount.SetActive(false);
            GameUtil.Log("NoneList");
        }
        else
        {
            _objectNoneList.SetActive(false);
            _objectAttackCount.SetActive(true);
            // Remaining attacks are the maximum minus all history entries. With a max of 10 and
            // entries of 3 and 4, "3/10" is shown, and overuse is clamped to 0.
            string _countString = string.Format("{0} {1}/{2}", LocalTextData.GetLocalText(3052), Mathf.Max(0, _remindCount), _totalAttackCount);
            _objectAttackCount.SendMessage("SetText", _countString);
            _objectItemList.SetActive(true);
            _objectItemList.SendMessage("SetBattleLog", _guildBattleHistoryBasicList);
        }
    }

    void UnSelectWindow()
    {
    }
}
