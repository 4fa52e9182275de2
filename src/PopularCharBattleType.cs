/// <summary>
/// PCBT_NEW_DUEL is 0 and the members count up from it.
/// </summary>
public enum PopularCharBattleType
{
	PCBT_NEW_DUEL
}
