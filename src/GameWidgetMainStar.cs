/*
 * Shows a battle's two star conditions, a limit on owner-team knockouts and a limit on total
 * turns, as remaining counts that become empty stars once exceeded. Awake reads both limits from
 * campaign, guild war or territory data and writes the starting numbers. SetWidgetStar reads the
 * same limits again on each update and compares them with the counts in a GamePlayElement. Other
 * modes, or missing data, hide the widget, which also blocks every later update.
 */
using UnityEngine;

/// <summary>
/// 전투 위젯 중 별 획득 조건 항목을 담당하는 클래스
/// </summary>
public class GameWidgetMainStar : MonoBehaviour
{
    /// <summary>
    /// Indexes into all the star arrays; this class never touches index 0.
    /// </summary>
    const int DEATH_STAR_INDEX = 1;
    const int TURN_STAR_INDEX = 2;

    public GameObject _objectWidget;
    public GameObject[] _objectStar;
    public GameObject[] _objectEmptyStar;
    public Animation[] _animStar;
    /// <summary>
    /// Each number is written with the same text to a forward label and a backend label, so both
    /// arrays need entries at both indexes.
    /// </summary>
    public UILabel[] _labelCountForward;
    public UILabel[] _labelCountBackend;
    public string _animationName = string.Empty;

    TerritoryInvenBasic _territoryInvenBasic;
    CampaignModeBattleBasic _campaignModeBattleBasic;

    void Awake()
    {
        if (BattlePlayManager.IsCampaignBattleModeAllSeason())
        {
            _campaignModeBattleBasic = BattlePlayManager.GetCampaignModeBattleBasic();

            if (_campaignModeBattleBasic == null)
            {
                _objectWidget.SetActive(false);
            }
            else
            {
                // The starting count is the full limit, since nothing has been lost yet.
                UILabel guildNumber = _labelCountForward[DEATH_STAR_INDEX];
                string number = _campaignModeBattleBasic._getStarSurvivalLimit.ToString();
                _labelCountBackend[DEATH_STAR_INDEX].text = number;
                guildNumber.text = number;

                UILabel turnNumber = _labelCountForward[TURN_STAR_INDEX];
                number = _campaignModeBattleBasic._getStarTurnLimit.ToString();
                _labelCountBackend[TURN_STAR_INDEX].text = number;
                turnNumber.text = number;
            }
        }
        else if (BattlePlayManager.IsGuildWar())
        {
            // Guild war data is fetched again on each access rather than cached.
            if (GuildInfoData.GetGuildBattleModeData() == null)
            {
                _objectWidget.SetActive(false);
            }
            else
            {
                UILabel guildNumber = _labelCountForward[DEATH_STAR_INDEX];
                string number = GuildInfoData.GetGuildBattleModeData()._guildBattleStarKOLimit.ToString();
                _labelCountBackend[DEATH_STAR_INDEX].text = number;
                guildNumber.text = number;

                UILabel turnNumber = _labelCountForward[TURN_STAR_INDEX];
                number = GuildInfoData.GetGuildBattleModeData()._guildBattleStarTurnLimit.ToString();
                _labelCountBackend[TURN_STAR_INDEX].text = number;
                turnNumber.text = number;
            }
        }
        else if (BattlePlayManager.IsTerritorialExpansion())
        {
            _territoryInvenBasic = BattlePlayManager.GetTerritoryInvenBasic();

            if (_territoryInvenBasic == null)
            {
                _objectWidget.SetActive(false);
            }
            else
            {
                UILabel guildNumber = _labelCountForward[DEATH_STAR_INDEX];
                string number = _territoryInvenBasic.GetObjectBasic()._territorialStarKOLimit.ToString();
                _labelCountBackend[DEATH_STAR_INDEX].text = number;
                guildNumber.text = number;

                UILabel turnNumber = _labelCountForward[TURN_STAR_INDEX];
                number = _territoryInvenBasic.GetObjectBasic()._territorialStarTurnLimit.ToString();
                _labelCountBackend[TURN_STAR_INDEX].text = number;
                turnNumber.text = number;
            }
        }
        else
        {
            _objectWidget.SetActive(false);
        }
    }

    /// <summary>
    /// The limits stay 0 if no mode matches, but Awake has then already hidden the widget, so the
    /// activeInHierarchy check skips everything.
    /// </summary>
    void SetWidgetStar(GamePlayElement _gamePlayElement)
    {
        int deathLimit = 0;
        int turnLimit = 0;

        if (BattlePlayManager.IsCampaignBattleModeAllSeason())
        {
            if (_campaignModeBattleBasic == null)
                return;

            deathLimit = _campaignModeBattleBasic._getStarSurvivalLimit;
            turnLimit = _campaignModeBattleBasic._getStarTurnLimit;
        }
        else if (BattlePlayManager.IsGuildWar())
        {
            if (GuildInfoData.GetGuildBattleModeData() == null)
                return;

            deathLimit = GuildInfoData.GetGuildBattleModeData()._guildBattleStarKOLimit;
            turnLimit = GuildInfoData.GetGuildBattleModeData()._guildBattleStarTurnLimit;
        }
        else if (BattlePlayManager.IsTerritorialExpansion())
        {
            if (_territoryInvenBasic == null)
                return;

            deathLimit = _territoryInvenBasic.GetObjectBasic()._territorialStarKOLimit;
            turnLimit = _territoryInvenBasic.GetObjectBasic()._territorialStarTurnLimit;
        }

        if (_objectWidget.activeInHierarchy)
        {
            // Below the limit the remaining count is shown; for example, limit 3 with 1 knockout
            // shows 2.
            if (_gamePlayElement._ownerTeamDieCount < deathLimit)
            {
                UILabel guildNumber = _labelCountForward[DEATH_STAR_INDEX];
                int number = Mathf.Max(0, deathLimit - _gamePlayElement._ownerTeamDieCount);
                string strNumber = number.ToString();
                _labelCountBackend[DEATH_STAR_INDEX].text = strNumber;
                guildNumber.text = strNumber;
            }
            else if (_gamePlayElement._ownerTeamDieCount == deathLimit)
            {
                // At exactly the limit the number is cleared and, if an animation name is set, the
                // star animation plays; the filled star stays.
                UILabel guildNumber = _labelCountForward[DEATH_STAR_INDEX];
                string number = string.Empty;
                _labelCountBackend[DEATH_STAR_INDEX].text = number;
                guildNumber.text = number;
                if (!string.IsNullOrEmpty(_animationName))
                    _animStar[DEATH_STAR_INDEX].Play(_animationName);
            }
            else
            {
                // Past the limit the filled star is swapped for the empty one.
                UILabel guildNumber = _labelCountForward[DEATH_STAR_INDEX];
                string number = string.Empty;
                _labelCountBackend[DEATH_STAR_INDEX].text = number;
                guildNumber.text = number;
                _objectStar[DEATH_STAR_INDEX].SetActive(false);
                _objectEmptyStar[DEATH_STAR_INDEX].SetActive(true);
            }

            // The turn star follows the same three cases using the total turn count; for example,
            // limit 10 after 10 turns clears the number and plays the animation.
            if (_gamePlayElement._allTurnCount < turnLimit)
            {
                UILabel turnNumber = _labelCountForward[TURN_STAR_INDEX];
                string number = Mathf.Max(0, turnLimit - _gamePlayElement._allTurnCount).ToString();
                _labelCountBackend[TURN_STAR_INDEX].text = number;
                turnNumber.text = number;
            }
            else if (_gamePlayElement._allTurnCount == turnLimit)
            {
                UILabel turnNumber = _labelCountForward[TURN_STAR_INDEX];
                string number = string.Empty;
                _labelCountBackend[TURN_STAR_INDEX].text = number;
                turnNumber.text = number;
                if (!string.IsNullOrEmpty(_animationName))
                    _animStar[TURN_STAR_INDEX].Play(_animationName);
            }
            else
            {
                UILabel turnNumber = _labelCountForward[TURN_STAR_INDEX];
                string number = string.Empty;
                _labelCountBackend[TURN_STAR_INDEX].text = number;
                turnNumber.text = number;
                _objectStar[TURN_STAR_INDEX].SetActive(false);
                _objectEmptyStar[TURN_STAR_INDEX].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Only a loss hides the widget; a win leaves it visible.
    /// </summary>
    void SetResult(bool _ownerWin)
    {
        if (!_ownerWin)
        {
            _objectWidget.SetActive(false);
        }
    }
}
