/// <summary>
/// The tournament's rounds: the group list's cells are the group round, its one-versus-one slots the
/// round of 16 and its last slot the final (the group list picks the first names, the match info and
/// the player's win count the second), so each pair shares a value, counting up from 0.
/// </summary>
public enum ArenaTournamentMatchRoundType
{
	ATMRT_CELL,
	ATMRT_ROUND_GROUP = ATMRT_CELL,
	ATMRT_1VS1MATCH,
	ATMRT_ROUND_16 = ATMRT_1VS1MATCH,
	ATMRT_FINAL,
	ATMRT_ROUND_FINAL = ATMRT_FINAL
}
