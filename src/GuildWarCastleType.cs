/// <summary>
/// GWCT_ATTACKER is 0: GuildWarsCastle and GuildWarsCastleInfo compare it with the player's side
/// (GuildwarsCastleType.GCT_OWNER). GWCT_DEFENDER is 1, the defence castles' type that GuildwarMapManager
/// and the log rows read as 1.
/// </summary>
public enum GuildWarCastleType
{
	GWCT_ATTACKER,
	GWCT_DEFENDER,
	GWCT_GUILD
}
