/// <summary>
/// Server result codes: GRAT_OK is 0 and the errors count from 1, in the order the request handles
/// them.
/// </summary>
public enum GuildwarRewardAlarmType
{
	GRAT_OK = 0
}
