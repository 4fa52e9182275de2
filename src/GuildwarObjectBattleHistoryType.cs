/// <summary>
/// Server result codes: GOBHT_OK is 0 and the errors count from 1, in the order the request handles
/// them.
/// </summary>
public enum GuildwarObjectBattleHistoryType
{
	GOBHT_OK = 0
}
