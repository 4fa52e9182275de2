/*
 * Shows a review-posts button in some battle modes and opens the shared review window for the
 * current stage. Awake takes the battle mode as the main code and, depending on the mode, a stage
 * or dungeon index as the sub code; the modes in the first case group turn the button off instead.
 * The window is looked up by name once. Clicking opens it with both codes, and disabling the
 * button closes it unless LoadingManager.IsNotChangeLevel() returns true.
 */
using UnityEngine;

public class GameWidgetReviewPostButton : MonoBehaviour {

    GameObject _objectReviewPostsWindow;
    int _mainCode;
    int _subCode;

    // Use this for initialization
    void Awake()
    {
        // Modes not named in any case leave _subCode at its default 0 and keep the button active.
        _mainCode = BattlePlayManager.GetBattleModeType();
        switch ((BattleModeType)_mainCode)
        {
            case BattleModeType.BATTLE_MODE_NONE:
            case BattleModeType.BATTLE_MODE_ESCORT:
            case BattleModeType.BATTLE_MODE_SIMULATION:
            case BattleModeType.BATTLE_MODE_TERRITORIAL_EXPANSION:
            case BattleModeType.BATTLE_MODE_TERRITORIAL_HISTORY:
            case BattleModeType.BATTLE_MODE_ARENA:
            case BattleModeType.BATTLE_MODE_EVENT_DUNGEON:
            case BattleModeType.BATTLE_MODE_ARENA_FRIENDLY:
            case BattleModeType.BATTLE_MODE_WORLD_BOSS:
            case BattleModeType.BATTLE_MODE_WORLD_BOSS_TRAINNING:
            case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT:
            case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_OBSERVER:
                gameObject.SetActive(false);
                return;

            // Each mode group reads the index from its own basic record; the party raid uses
            // DungeonIndex instead.
            case BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON1:
            case BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON2:
                {
                    CampaignModeBattleBasic _basic = BattlePlayManager.GetCampaignModeBattleBasic();

                    _subCode = _basic._index;
                }
                break;
            case BattleModeType.BATTLE_MODE_GROWTH_DUNGEON:
            case BattleModeType.BATTLE_MODE_RUNE_DUNGEON:
                {
                    SpecialModeBattleBasic _basic = BattlePlayManager.GetSpecialModeBattleBasic();

                    _subCode = _basic._index;
                }
                break;
            case BattleModeType.BATTLE_MODE_DEVIL_CASTLE:
                {
                    DevilCastleModeBasic _basic = BattlePlayManager.GetDevilCastleModeBasic();

                    _subCode = _basic._index;
                }
                break;
            case BattleModeType.BATTLE_MODE_PARTY_RAID:
                {
                    PartyInvenBasic _basic = BattlePlayManager.GetPartyInvenBasic();

                    _subCode = _basic.DungeonIndex;
                }
                break;
        }

        // The window is looked up only when the field is not already set and only if
        // FindObjectManager exists.
        if(_objectReviewPostsWindow == null && FindObjectManager.instance != null)
        {
            _objectReviewPostsWindow = FindObjectManager.instance.GetObject("ReviewWindow");
        }
    }

    void OnDisable()
    {
        // When IsNotChangeLevel() is true the window is left as it is; otherwise an open review
        // window is closed together with this button.
        if(LoadingManager.IsNotChangeLevel())
        {
            return;
        }

        if (_objectReviewPostsWindow != null && _objectReviewPostsWindow.activeSelf)
        {
            _objectReviewPostsWindow.SetActive(false);
        }
    }

    public void OnClickReviewPosts()
    {
        _objectReviewPostsWindow.SetActive(true);
        _objectReviewPostsWindow.SendMessage("SetReviewWindow", new ReviewPostsListData(_mainCode, _subCode));
    }
}
