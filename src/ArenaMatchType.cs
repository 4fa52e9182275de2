/// <summary>
/// AMT_NORMAL is 0 and the members count up from it.
/// </summary>
public enum ArenaMatchType
{
	AMT_NORMAL,
	AMT_TOURNAMENT
}
