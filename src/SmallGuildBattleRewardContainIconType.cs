/// <summary>
/// SGBRCIT_WIN is 0 and the members count up from it.
/// </summary>
public enum SmallGuildBattleRewardContainIconType
{
	SGBRCIT_WIN,
	SGBRCIT_LOSE,
	SGBRCIT_DROW
}
