/// <summary>
/// GWCT_DEFENDER is 0 and the members count up from it.
/// </summary>
public enum GuildWarCastleType
{
	GWCT_DEFENDER,
	GWCT_ATTACKER,
	GWCT_GUILD
}
