/*
 * Fills the duel header with each side's ID, rating text and tier icon when the object is enabled.
 * OnEnable picks the data source by battle mode. Live duel and new-star duel read the player's own
 * and the matched enemy's rank and rating from their managers, while the two history modes read
 * both sides from a stored history record. Each branch calls SetTitleInfo once per side, and
 * GetTierIconPath maps rank and rating to an icon through the mode's tier table.
 */
using UnityEngine;


public class GameWidgetDuelMatchTitle : MonoBehaviour {

    public UILabel _labelBlueID;
    public UILabel _labelRedID;

    public UILabel _labelBlueRating;
    public UILabel _labelRedRating;

    public GameObject _objectBlueTierIcon;
    public GameObject _objectRedTierIcon;

    /// <summary>
    /// These gradient colours are applied to a name label only when its side is flagged as enemy.
    /// </summary>
    public Color _enemyTeamColorTop;
    public Color _enemyTeamColorBot;

    void OnEnable()
    {
        // If none of the four mode checks passes, nothing is set and the labels keep their scene
        // values.
        if(BattlePlayManager.IsDuelBattlePlayMode() == true)
        {
            // The owner's side shows the player's own rank and rating without a tint. The opposite
            // side gets the matched enemy's values and the enemy tint.
            if(BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
            {
                SetTitleInfo(_labelBlueID, _labelBlueRating, _objectBlueTierIcon, BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE).GetID(), DuelModeManager.GetDuelRank(), DuelModeManager.GetDuelRating(), false);
                SetTitleInfo(_labelRedID, _labelRedRating, _objectRedTierIcon, BattlePlayManager.GetPlayData(TeamType.TEAM_RED).GetID(), DuelModeManager.GetMatchEnemyRank(), DuelModeManager.GetMatchEnemyRating(), true);

            }
            else
            {
                SetTitleInfo(_labelBlueID, _labelBlueRating, _objectBlueTierIcon, BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE).GetID(), DuelModeManager.GetMatchEnemyRank(), DuelModeManager.GetMatchEnemyRating(), true);
                SetTitleInfo(_labelRedID, _labelRedRating, _objectRedTierIcon, BattlePlayManager.GetPlayData(TeamType.TEAM_RED).GetID(), DuelModeManager.GetDuelRank(), DuelModeManager.GetDuelRating(), false);
            }
        }
        else if(BattlePlayManager.IsDuelBattleHistoryMode() == true)
        {
            DuelHistoryBasic duelHistoryBasic = BattlePlayManager.GetDuelHistoryBasic();

            // When IsOwnerHistory is true, the side whose blue index equals the user's index stays
            // untinted. Otherwise both sides are tinted as enemy.
            if(duelHistoryBasic.IsOwnerHistory() == true)
            {
                if(duelHistoryBasic.GetBlueIndex() == UserDataManager.UserData.GetUserIndex())
                {
                    SetTitleInfo(_labelBlueID, _labelBlueRating, _objectBlueTierIcon, BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE).GetID(), duelHistoryBasic.GetBlueRank(), duelHistoryBasic.GetBlueRating(), false);
                    SetTitleInfo(_labelRedID, _labelRedRating, _objectRedTierIcon, BattlePlayManager.GetPlayData(TeamType.TEAM_RED).GetID(), duelHistoryBasic.GetRedRank(), duelHistoryBasic.GetRedRating(), true);
                }
                else
                {
                    SetTitleInfo(_labelBlueID, _labelBlueRating, _objectBlueTierIcon, BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE).GetID(), duelHistoryBasic.GetBlueRank(), duelHistoryBasic.GetBlueRating(), true);
                    SetTitleInfo(_labelRedID, _labelRedRating, _objectRedTierIcon, BattlePlayManager.GetPlayData(TeamType.TEAM_RED).GetID(), duelHistoryBasic.GetRedRank(), duelHistoryBasic.GetRedRating(), false);
                }
            }
            else
            {
                SetTitleInfo(_labelBlueID, _labelBlueRating, _objectBlueTierIcon, BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE).GetID(), duelHistoryBasic.GetBlueRank(), duelHistoryBasic.GetBlueRating(), true);
                SetTitleInfo(_labelRedID, _labelRedRating, _objectRedTierIcon, BattlePlayManager.GetPlayData(TeamType.TEAM_RED).GetID(), duelHistoryBasic.GetRedRank(), duelHistoryBasic.GetRedRating(), true);
            }
        }
        else if (BattlePlayManager.IsNewStarDuelPlayMode() == true)
        {
            // Same split as the live duel, but the player's values come from
            // NewStarDuelManager.UserInfo.
            if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
            {
                SetTitleInfo(_labelBlueID, _labelBlueRating, _objectBlueTierIcon, BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE).GetID(), NewStarDuelManager.UserInfo.DuelRank, NewStarDuelManager.UserInfo.DuelRating, false);
                SetTitleInfo(_labelRedID, _labelRedRating, _objectRedTierIcon, BattlePlayManager.GetPlayData(TeamType.TEAM_RED).GetID(), NewStarDuelManager.GetMatchEnemyRank(), NewStarDuelManager.GetMatchEnemyRating(), true);

            }
            else
            {
                SetTitleInfo(_labelBlueID, _labelBlueRating, _objectBlueTierIcon, BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE).GetID(), NewStarDuelManager.GetMatchEnemyRank(), NewStarDuelManager.GetMatchEnemyRating(), true);
                SetTitleInfo(_labelRedID, _labelRedRating, _objectRedTierIcon, BattlePlayManager.GetPlayData(TeamType.TEAM_RED).GetID(), NewStarDuelManager.UserInfo.DuelRank, NewStarDuelManager.UserInfo.DuelRating, false);
            }
        }
        else if (BattlePlayManager.IsNewStarDuelHistoryMode() == true)
        {
            NewStarDuelHistoryBasic newStarDuelHistoryBasic = BattlePlayManager.GetNewStarDuelHistoryBasic();

            // Mirrors the duel history branch, using the new-star history record.
            if (newStarDuelHistoryBasic.IsOwnerHistory() == true)
            {
                if (newStarDuelHistoryBasic.GetBlueIndex() == UserDataManager.UserData.GetUserIndex())
                {
                    SetTitleInfo(_labelBlueID, _labelBlueRating, _objectBlueTierIcon, BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE).GetID(), newStarDuelHistoryBasic.GetBlueRank(), newStarDuelHistoryBasic.GetBlueRating(), false);
                    SetTitleInfo(_labelRedID, _labelRedRating, _objectRedTierIcon, BattlePlayManager.GetPlayData(TeamType.TEAM_RED).GetID(), newStarDuelHistoryBasic.GetRedRank(), newStarDuelHistoryBasic.GetRedRating(), true);
                }
                else
                {
                    SetTitleInfo(_labelBlueID, _labelBlueRating, _objectBlueTierIcon, BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE).GetID(), newStarDuelHistoryBasic.GetBlueRank(), newStarDuelHistoryBasic.GetBlueRating(), true);
                    SetTitleInfo(_labelRedID, _labelRedRating, _objectRedTierIcon, BattlePlayManager.GetPlayData(TeamType.TEAM_RED).GetID(), newStarDuelHistoryBasic.GetRedRank(), newStarDuelHistoryBasic.GetRedRating(), false);
                }
            }
            else
            {
                SetTitleInfo(_labelBlueID, _labelBlueRating, _objectBlueTierIcon, BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE).GetID(), newStarDuelHistoryBasic.GetBlueRank(), newStarDuelHistoryBasic.GetBlueRating(), true);
                SetTitleInfo(_labelRedID, _labelRedRating, _objectRedTierIcon, BattlePlayManager.GetPlayData(TeamType.TEAM_RED).GetID(), newStarDuelHistoryBasic.GetRedRank(), newStarDuelHistoryBasic.GetRedRating(), true);
            }
        }

    }

    /// <summary>
    /// Only the enemy path assigns a gradient, so a label not flagged as enemy keeps whatever
    /// gradient it already has. The rating line is the localized text for id 1406, then a space and
    /// the rating; for example, a rating of 1520 ends the line with " 1520".
    /// </summary>
    void SetTitleInfo(UILabel _labeID, UILabel _labelRating, GameObject _objectIcon, string _id, int _rank, int _rating, bool _isEnemy)
    {
        _labeID.text = _id;

        if(_isEnemy == true)
        {
            _labeID.gradientTop = _enemyTeamColorTop;
            _labeID.gradientBottom = _enemyTeamColorBot;
        }

        _labelRating.text = string.Format("{0} {1}", LocalTextData.GetLocalText(1406), _rating.ToString());
        _objectIcon.SendMessage("ChangeSpriteByPath",GetTierIconPath(_rank, _rating));
    }

    /// <summary>
    /// Looks up the tier in the table that matches the current mode. It returns an empty string
    /// when no tier matches or no duel mode is active, and the caller still sends that empty path
    /// to the icon.
    /// </summary>
    string GetTierIconPath(int _rank, int _rating)
    {
        if(BattlePlayManager.IsDuelBattlePlayMode() == true || BattlePlayManager.IsDuelBattleHistoryMode() == true)
        {
            DuelBattleTierBasic tierBasic = DuelModeData.GetTierBasic(_rank, _rating);
            if(tierBasic != null)
            {
                return tierBasic._tierIconPath;
            }
        }
        else if(BattlePlayManager.IsNewStarDuelPlayMode() == true || BattlePlayManager.IsNewStarDuelHistoryMode() == true)
        {
            NewStarDuelTierBasic tierBasic = NewStarDuelData.GetTierBasic(_rank, _rating);
            if (tierBasic != null)
            {
                return tierBasic._tierIconPath;
            }
        }
        return string.Empty;
    }
}
