/// <summary>
/// Arena tournament steps: matches are ready once the group round starts.
/// </summary>
public static class ArenaTournamentStepType
{
	public const ArenaTournamentStep ATST_MATCH_READY = ArenaTournamentStep.ATS_START_GROUP;
}
