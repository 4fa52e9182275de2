/// <summary>
/// The cheer reward the cheer status window's reward button asks for (ArenaTournamentCheerRewardRequest's cheer_reward_type):
/// Proceeding is the cheers' complete reward, type 1, whose listed items the request grants.
/// </summary>
public enum eCheerBettingStatus
{
	Proceeding = 1
}
