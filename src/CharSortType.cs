/// <summary>
/// Values follow declaration order from NONE at 0; appending keeps existing values stable, while
/// inserting renumbers every later sort type. The last three are aliases with fixed values, not sort
/// types of their own: CHAR_TYPE_ALL is 5 because the character-type filter that SortInfoData's callers
/// pass is 5 (IFT_FILTER_CHARTYPE_ALLSTYLE), so it shares CIST_SUPPORT's value.
/// </summary>
public enum CharSortType
{
    NONE,
    CIST_STAR,
    CIST_ATTACK,
    CIST_DEFENCE,
    CIST_MAGIC,
    CIST_SUPPORT,
    CIST_STUFF,
    CIST_GROW_LEVELUP,
    CIST_BATTLE_LEVEL,
    CIST_BATTLE_COST,
    CIST_GROW_EVOLUTION,
    CIST_GROW_SKILLUP,
    CIST_GROW_AWAKEN,
    CIST_COMBINATION_CHAR,
    CIST_COMBINATION_RESOURCE,
    CIST_INVEN_LEVEL,
    CIST_INVEN_INDEX,
    CIST_SYNTHESIS,
    CIST_SKILLUP_TARGET,
    CIST_SKILLTRANSMISSION,
    CIST_TUTORIAL_LEVELUP,
    CIST_TUTORIAL_SKILLUP,
    CIST_TUTORIAL_RUNE,
    CIST_TUTORIAL_EVOLUTION,
    CIST_TUTORIAL_SOUL_ITEM,
    CIST_INVEN_FAVORITE,
    /// <summary>The "every character type" filter that every SortInfoData caller passes (5, IFT_FILTER_CHARTYPE_ALLSTYLE).</summary>
    CHAR_TYPE_ALL = 5,
    CST_SKILLLEVEL = CIST_SKILLTRANSMISSION,
    CST_FIRSTGRADE = CIST_SYNTHESIS
}
