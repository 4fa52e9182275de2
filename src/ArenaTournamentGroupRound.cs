/// <summary>
/// The cheer reward kinds the arena window asks for (ArenaTournamentCheerRewardRequest's cheer_reward_type): ATGR_WEEK is the
/// week's cheer hit reward, type 2, whose gold and jewels the request hands back to the window (SetRewardGoods).
/// </summary>
public enum ArenaTournamentGroupRound
{
	ATGR_WEEK = 2
}
