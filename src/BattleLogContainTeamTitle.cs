/*
 * Draws one team's header in the battle log: an ID label, a result label and the leader's icon,
 * all taken from a BattleLogTeamTitle record. For the red team the ID is replaced by a
 * mode-specific name in campaign all-season, special total or devil castle mode. These modes are
 * checked in that order, so the first match wins. Label gradients are chosen separately by
 * SetLabelColor.
 */
using UnityEngine;

/// <summary>
/// One team's header data; the result is compared with the team value cast to ResultType to decide
/// win or loss.
/// </summary>
public class BattleLogTeamTitle
{
    public TeamType _teamType;
    public string _id;
    public SimpleBattleData _leaderCharData;
    public ResultType _resultType;

    public BattleLogTeamTitle(TeamType _team, string _uId, SimpleBattleData _leaderchar, ResultType _result)
    {
        _teamType = _team;
        _id = _uId;
        _leaderCharData = _leaderchar;
        _resultType = _result;
    }
}

public class BattleLogContainTeamTitle : MonoBehaviour
{
    public UILabel _labelID = null;
    public UILabel _labelResults = null;

    public GameObject _objectCharIcon = null;

    public Color _winColorTop;
    public Color _winColorBot;

    public Color _loseColorTop;
    public Color _loseColorBot;

    public Color _colorRedTop;
    public Color _colorRedBot;

    private void SetBattleLogTeamTitle(BattleLogTeamTitle _logTeamTitle)
    {
        if(BattlePlayManager.IsCampaignBattleModeAllSeason() && _logTeamTitle._teamType == TeamType.TEAM_RED)
        {
            BattlePlayData playData = BattlePlayManager.GetPlayData(TeamType.TEAM_RED);
            _labelID.text = playData.GetID();
        }
        else if (BattlePlayManager.IsSpecialTotalMode() && _logTeamTitle._teamType == TeamType.TEAM_RED)
        {
            SpecialModeBattleBasic specialModeBa = BattlePlayManager.GetSpecialModeBattleBasic();
            _labelID.text = specialModeBa.GetBattleStageName(SpecialModeManager.GetCurrentModeType());
        }
        else if (BattlePlayManager.IsDevilCastleMode() && _logTeamTitle._teamType == TeamType.TEAM_RED)
        {
            DevilCastleModeBasic devilCastle = BattlePlayManager.GetDevilCastleModeBasic();
            _labelID.text = devilCastle.GetBattleStageName();
        }
        else
        {
            _labelID.text = _logTeamTitle._id;
        }
        SetLabelColor(_logTeamTitle);

        // Blank text takes priority over win or loss text; the gradient chosen by SetLabelColor
        // above still applies to the empty label.
        if (_logTeamTitle._resultType == ResultType.RESULT_GAME_END ||
            (BattlePlayManager.IsArenaTournamentObserverMode() && ArenaObserverManager.DetachInfoType == (int)DartInfoMode.TITLE_MODE) )
        {
            _labelResults.text = string.Empty;
        }
        else if (_logTeamTitle._resultType == (ResultType)_logTeamTitle._teamType)
        {
            _labelResults.text = LocalTextData.GetLocalText(144); // 승리
        }
        else
        {
            _labelResults.text = LocalTextData.GetLocalText(145); // 패배
        }
        
        CharBasic charBasic= _logTeamTitle._leaderCharData.GetCharBasic();

        // Without the leader's character data the icon is hidden and the record is logged.
        if (charBasic != null)
        {
            string url = charBasic.GetCharDesignBasic(_logTeamTitle._leaderCharData._costumeCode)._uiIconImageName;
            _objectCharIcon.SetActive(true);
            // When a red image exists, the sprite's flip is cleared so that image is drawn
            // unmirrored; otherwise the flip setting is left as it was.
            if (_logTeamTitle._teamType == TeamType.TEAM_RED && charBasic.GetCharDesignBasic(_logTeamTitle._leaderCharData._costumeCode)._uiIconImageNameR != "none") 
            {
                // flip
                UISprite flipSprite = GameUtil.GetSafeComponent<UISprite>(_objectCharIcon);
                flipSprite.flip = UIBasicSprite.Flip.Nothing;
                url = charBasic.GetCharDesignBasic(_logTeamTitle._leaderCharData._costumeCode)._uiIconImageNameR;
            }
            _objectCharIcon.SendMessage("ChangeSpriteByPath", url);
        }
        else
        {
            GameUtil.Log("BattleLogContainTeamTitle : SetBattleLogTeamTitle : leaderChar Err :" + _logTeamTitle._leaderCharData);
            _objectCharIcon.SetActive(false);
        }
    }

    void SetLabelColor(BattleLogTeamTitle _logTeamTitle) 
    {
        // Only non-owner teams in arena get the red ID gradient; in every other case the ID label
        // keeps the gradient it already had.
        if (BattlePlayManager.IsArena() && BattlePlayManager.GetOwnerTeam() != _logTeamTitle._teamType)
        {
            _labelID.gradientTop = _colorRedTop;
            _labelID.gradientBottom = _colorRedBot;
        }

        // Any other result, including RESULT_GAME_END, gets the lose gradient.
        if (_logTeamTitle._resultType == (ResultType)_logTeamTitle._teamType)
        {
            _labelResults.gradientTop = _winColorTop;
            _labelResults.gradientBottom = _winColorBot;
        }
        else
        {
            _labelResults.gradientTop = _loseColorTop;
            _labelResults.gradientBottom = _loseColorBot;
        }
    }
}
