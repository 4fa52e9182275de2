/*
 * Shows the guild war outcome each time the window is enabled. It sums the points of every battle
 * history entry for the player's guild and for the enemy guild, picks the win, lose or draw banner
 * from that comparison, and shows the player's own total. It then looks for the current user's own
 * entry in their guild's list. If one is found, it goes to the history row and the "have" layout
 * positions are used; otherwise the row is hidden and the "none" positions apply. Closing saves
 * the first battle end event before hiding the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildWarsBattleEndResultWindow : MonoBehaviour
{
    /// <summary>
    /// Indexes the two layout arrays, and MAX sizes them, so each array holds one position for the
    /// result info and one for the button.
    /// </summary>
    private enum GuildWarsBattleEndResultObjectIndex
    {
        GBEROI_RESULTINFO,
        GBEROI_BUTTON,

        MAX
    }

    public GameObject _resultWin;
    public GameObject _resultLose;
    public GameObject _resultDrow;
    public GameObject _objectMyHistory;
    public UILabel _labelTotalPoint;

    public Transform _transformResultInfo;
    public Transform _transformButton;

    public Vector3[] _noneMyHistoryPos = new Vector3[(int)GuildWarsBattleEndResultObjectIndex.MAX];
    public Vector3[] _haveMyHistoryPos = new Vector3[(int)GuildWarsBattleEndResultObjectIndex.MAX];


    /// <summary>
    /// Runs on every activation, so the result reflects the history cached at the moment the window
    /// is shown. All result objects are turned off first, so only the current outcome is displayed.
    /// </summary>
    private void OnEnable()
    {
        List<GuildwarBattleHistoryBasic> _myTeamList = GuildwarMapManager.GetGuildwarBattleHistoryBasicListByGuildIndex(GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex());
        List<GuildwarBattleHistoryBasic> _enemyTeamList = GuildwarMapManager.GetGuildwarBattleHistoryBasicListByGuildIndex(GuildWarManager.GetEnemyGuildIndex());

        int totalMyPoint = GetTotalPoint(_myTeamList);
        int totalEnemyPoint = GetTotalPoint(_enemyTeamList);

        _labelTotalPoint.text = totalMyPoint.ToString();

        _resultWin.SetActive(false);
        _resultLose.SetActive(false);
        _resultDrow.SetActive(false);

        // Equal totals fall through to the draw banner, including both teams at zero with empty
        // lists.
        if (totalMyPoint > totalEnemyPoint)
        {
            _resultWin.SetActive(true);
        }
        else if (totalMyPoint < totalEnemyPoint)
        {
            _resultLose.SetActive(true);
        }
        else
        {
            _resultDrow.SetActive(true);
        }

        GuildwarBattleHistoryBasic _setObject = null;
        int _historyCount = _myTeamList.Count;

        // The first entry whose owner index matches the current user is taken, and the scan stops
        // there.
        for (int i = 0; i < _historyCount; ++i)
        {
            if (_myTeamList[i]._ownerIndex == UserDataManager.UserData.GetUserIndex())
            {
                _setObject = _myTeamList[i];
                break;
            }
        }

        if (_setObject != null)
        {
            _objectMyHistory.SetActive(true);
            _objectMyHistory.SendMessage("SetGuildwarBattleHistoryBasicByBattleEndResult", _setObject);
            _transformResultInfo.localPosition = _haveMyHistoryPos[(int)GuildWarsBattleEndResultObjectIndex.GBEROI_RESULTINFO];
            _transformButton.localPosition = _haveMyHistoryPos[(int)GuildWarsBattleEndResultObjectIndex.GBEROI_BUTTON];
        }
        else
        {
            SetNoneBattleMemberPosition();
        }
    }

    /// <summary>
    /// The null check lets the window lay out even without an own-history row assigned, but both
    /// transforms must be assigned.
    /// </summary>
    void SetNoneBattleMemberPosition()
    {
        if (_objectMyHistory != null)
        {
            _objectMyHistory.SetActive(false);
        }
        _transformResultInfo.localPosition = _noneMyHistoryPos[(int)GuildWarsBattleEndResultObjectIndex.GBEROI_RESULTINFO];
        _transformButton.localPosition = _noneMyHistoryPos[(int)GuildWarsBattleEndResultObjectIndex.GBEROI_BUTTON];
    }

    /// <summary>
    /// Sums _point across every history entry of every member, so members with histories [3, 5] and
    /// [4] give 12.
    /// </summary>
    int GetTotalPoint(List<GuildwarBattleHistoryBasic> _objectHistoryList)
    {

        int _totalPoint = 0;

        for (int i = 0, iMax = _objectHistoryList.Count; i < iMax; ++i)
        {
            List<GuildwarBattleHistory> _guildHistoryList = _objectHistoryList[i].GetHistory();

            for (int j = 0, jMax = _guildHistoryList.Count; j < jMax; ++j)
            {
                _totalPoint += _guildHistoryList[j]._point;
            }
        }
        return _totalPoint;
    }

    public void OnClose()
    {
        GuildwarMapManager.SaveFirstBattleEndEvent();
        gameObject.SetActive(false);
    }
}
