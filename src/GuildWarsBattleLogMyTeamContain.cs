/*
 * Uses the same refresh-and-display logic as the enemy tab, but for the player's own guild. On
 * selection it requests the battle history when the refresh interval has passed, or else uses the
 * cached list. It then shows an empty marker, or the remaining attack count and the member list.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildWarsBattleLogMyTeamContain : MonoBehaviour
{
    public GameObject _objectItemList;
    public GameObject _objectAttackCount;
    public GameObject _objectNoneList;

    private long _refreshTick = 0;

    void SelectWindow()
    {
        _objectItemList.SetActive(false);
        _objectAttackCount.SetActive(false);

        // Unlike the enemy tab, the request here does not depend on an enemy guild index being
        // set.
        if (IsSyncTick())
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
            // When zero seconds remain, a refresh is allowed and the interval restarts from now;
            // the first call always requests because _refreshTick starts at 0.
            if (Mathf.Max(0, GuildInfoData.GetGuildBattleModeData()._guildBattleLogRefreshSec - (int)((System.DateTime.Now.Ticks - _refreshTick) / System.TimeSpan.TicksPerSecond)) > 0)
            {
                return false;
            }
        }

        _refreshTick = System.DateTime.Now.Ticks;

        return true;
    }

    void OnUpdateLog()
    {
        List<GuildwarBattleHistoryBasic> _guildBattleHistoryBasicList = GuildwarMapManager.GetGuildwarBattleHistoryBasicListByGuildIndex(GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex());

        int _totalAttackCount = GuildWarManager.GetGuildwarMaxAttackCount();
        int _remindCount = _totalAttackCount;

        for (int i = 0, iMax = _guildBattleHistoryBasicList.Count; i < iMax; ++i)
        {
            // Each history entry counts as one used attack, so with a max of 10 and 7 entries the
            // caption reads 3/10, and it never goes below 0.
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
