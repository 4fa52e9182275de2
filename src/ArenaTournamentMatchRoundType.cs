/// <summary>
/// ATMRT_CELL is 0 and the members count up from it.
/// </summary>
public enum ArenaTournamentMatchRoundType
{
	ATMRT_CELL,
	ATMRT_FINAL,
	ATMRT_1VS1MATCH,
	ATMRT_ROUND_GROUP,
	ATMRT_ROUND_16,
	ATMRT_ROUND_FINAL
}
