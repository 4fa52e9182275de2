/// <summary>
/// Guild war season reward states of GuildWarManager; 0 is none left, as after a received reward.
/// </summary>
public static class GuildWarSeasonRewardType
{
	public const int GUSRT_NONE = 0;
}
