/// <summary>
/// NONE is 0, and 24 steps follow in declaration order up to GRSM_BATTLE_REPEAT_CHECK at 24; most
/// come as _S and _E pairs, such as GRSM_RESULT_STAR_S at 4 and GRSM_RESULT_STAR_E at 5, while a
/// few stand alone.
/// </summary>
public enum GameResultStepManagerState
{
    NONE,
    GRSM_RESULTWINDOW_MOVIE_E,
    GRSM_BATTLE_SCRIPT_S,
    GRSM_BATTLE_SCRIPT_E,
    GRSM_RESULT_STAR_S,
    GRSM_RESULT_STAR_E,
    GRSM_EXP_GAGE_E,
    GRSM_USER_LEVEL_UP_S,
    GRSM_USER_LEVEL_UP_E,
    GRSM_TIER_CHANGE_S,
    GRSM_TIER_CHANGE_E,
    GRSM_RANDOMBOX_USE_S,
    GRSM_RANDOMBOX_USE_E,
    GRSM_RESULT_ICON_S,
    GRSM_RESULT_ICON_E,
    GRSM_LARGE_TALK_S,
    GRSM_LARGE_TALK_E,
    GRSM_NEW_CHAPTER_NORMAL,
    GRSM_NEW_CHAPTER_HARD,
    GRSM_NEW_SEASON,
    GRSM_MAIN_QUEST_S,
    GRSM_MAIN_QUEST_E,
    GRSM_RSULTWINDOW_BUTTON_S,
    GRSM_RSULTWINDOW_BUTTON_E,
    GRSM_BATTLE_REPEAT_CHECK
}
