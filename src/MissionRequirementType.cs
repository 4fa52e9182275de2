/// <summary>
/// Mission success condition numbers (as MissionSuccessCondition), kept as ints because callers
/// hand them straight to MissionManager.
/// </summary>
public static class MissionRequirementType
{
	public const int Play_pvp = 50;
	public const int Rank_weekly_new_star_duel_ranking = 85;
}
