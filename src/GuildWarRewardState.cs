/// <summary>
/// Guild war reward states of GuildWarManager; a received reward is stored as 0.
/// </summary>
public static class GuildWarRewardState
{
	public const int GWRS_RECEIVE = 0;
}
