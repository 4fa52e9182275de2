/// <summary>
/// PCTT_DUEL is 0 and the members count up from it.
/// </summary>
public enum PopularCharTabType
{
	PCTT_DUEL,
	PCTT_NEWSTAR_DUEL,
	PCTT_WORLDBOSS_ATTACK,
	PCTT_WORLDBOSS_DEFENCE
}
