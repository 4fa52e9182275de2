/*
 * Fills the blue and red deck panels of the pause screen. Both teams' play data is fetched once in
 * Awake. Each time the object is enabled, SetDeckInfo sends that data to the two panels by
 * message, with the red panel's content chosen by battle mode.
 */
using UnityEngine;

/// <summary>
/// 게임을 일시정지하고 덱 정보를 보는 화면.
/// </summary>
public class GamePauseBattlePlayInfo : MonoBehaviour
{
    public GameObject _objectblueTeamDeckInfo;
    public GameObject _objectRedTeamDeckInfo;

    private BattlePlayData _blueTeamBattlePlayData;
    private BattlePlayData _redTeamBattlePlayData;

    void Awake()
    {
        _blueTeamBattlePlayData = BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE);
        _redTeamBattlePlayData = BattlePlayManager.GetPlayData(TeamType.TEAM_RED);
    }

    void OnEnable()
    {
        SetDeckInfo();
    }

    private void SetDeckInfo()
    {
        _objectblueTeamDeckInfo.SendMessage("SetBattlePlayData", _blueTeamBattlePlayData);

        // Campaign data is sent before the play data because, when the receiver is
        // GamePauseDeckInfo, SetCampaignData stores the boss position that SetBattlePlayData
        // reads. World boss or training fights send only the boss data, so the red panel gets no
        // character list.
        if (BattlePlayManager.IsCampaignBattleModeAllSeason())
        {
            _objectRedTeamDeckInfo.SendMessage("SetCampaignData", 
                BattlePlayManager.GetCampaignModeBattleBasic());
            _objectRedTeamDeckInfo.SendMessage("SetBattlePlayData", _redTeamBattlePlayData);
        }
        else if (BattlePlayManager.IsWorldBossOrTraing())
        {
            _objectRedTeamDeckInfo.SendMessage("SetWorldBossData", 
                BattlePlayManager.GetWorldBossBasic());
        }
        else
        {
            _objectRedTeamDeckInfo.SendMessage("SetBattlePlayData", _redTeamBattlePlayData);
        }
    }

}
