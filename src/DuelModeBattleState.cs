/// <summary>
/// States 0 to 3 in declaration order, from DMBS_INIT to DMBS_BATTLE_START.
/// </summary>
public enum DuelModeBattleState
{
    DMBS_INIT,
    DMBS_MATCH_EFFECT,
    DMBS_DECK_SETTING,
    DMBS_BATTLE_START
}
