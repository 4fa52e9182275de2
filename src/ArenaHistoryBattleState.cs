/// <summary>
/// AHBS_INIT is 0 and the members count up from it.
/// </summary>
public enum ArenaHistoryBattleState
{
	AHBS_INIT,
	AHBS_MATCH_EFFECT,
	AHBS_DECK_SETTING,
	AHBS_BATTLE_START
}
