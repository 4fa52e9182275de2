/// <summary>
/// RPT_GUILD_BOARD is 0 and the members count up from it.
/// </summary>
public enum RankPageType
{
	RPT_GUILD_BOARD
}
