/// <summary>
/// PCBT_NEW_DUEL is the popular-character window's new-star duel tab, the tab index that
/// NewStarDuelWindow sends as SelectTabIndex and PopularCharTabType.PCTT_NEWSTAR_DUEL reads (1).
/// </summary>
public enum PopularCharBattleType
{
	PCBT_NEW_DUEL = 1
}
