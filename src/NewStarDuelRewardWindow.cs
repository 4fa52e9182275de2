/// <summary>
/// The new-star duel's reward window; its tabs are selected by NewStarDuelRewardViewType (the season reward first).
/// </summary>
public static class NewStarDuelRewardWindow
{
	public enum NewStarDuelRewardViewType
	{
		NDRWT_SESAON_REWARD = 0,
	}
}
