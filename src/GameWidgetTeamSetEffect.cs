/*
 * Sends set-effect updates to the blue or red deck effect list by team. TEAM_NONE refreshes both
 * lists from BattlePlayManager's play data. Any team other than blue goes to the red list, for
 * whole-list and single-character updates alike. A tooltip release closes tooltips on both lists.
 */
using UnityEngine;

public class GameWidgetTeamSetEffect : MonoBehaviour {
    public GameObject _objectBlueDeckEffectList;
    public GameObject _objectRedDeckEffectList;

	void UpdateSetEffectList(TeamType _teamType)
    {
        // TEAM_NONE stands for both teams, blue refreshed first.
        if ((int)_teamType == (int)TeamType.TEAM_NONE)
        {
            SetEffectListTeamType(TeamType.TEAM_BLUE);
            SetEffectListTeamType(TeamType.TEAM_RED);
        }
        else
        {
            SetEffectListTeamType(_teamType);
        }
    }

    void SetEffectListTeamType(TeamType _teamType)
    {
        BattlePlayData _playData = BattlePlayManager.GetPlayData(_teamType);

        if (_teamType == TeamType.TEAM_BLUE)
        {
            _objectBlueDeckEffectList.SendMessage("UpdateSetEffectList", _playData.GetBattleCharDeckSetList());
        }
        else
        {
            _objectRedDeckEffectList.SendMessage("UpdateSetEffectList", _playData.GetBattleCharDeckSetList());
        }
    }

    void SetEffectUpdateByBattleCharData(BattleCharData _charData)
    {
        if (_charData.GetTeam() == TeamType.TEAM_BLUE)
        {
            _objectBlueDeckEffectList.SendMessage("UpdateSetEffect", _charData);
        }
        else
        {
            _objectRedDeckEffectList.SendMessage("UpdateSetEffect", _charData);
        }
    }

    void OnAllTooltipRelease()
    {
        _objectBlueDeckEffectList.SendMessage("OnAllTooltipClose");
        _objectRedDeckEffectList.SendMessage("OnAllTooltipClose");
    }

}
