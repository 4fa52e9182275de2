/// <summary>
/// Arena tournament steps by round.
/// </summary>
public static class TournamentStep
{
	public const ArenaTournamentStep TS_ROUND_6 = ArenaTournamentStep.ATS_16_00;
}
