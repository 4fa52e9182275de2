/// <summary>
/// Resource types under other names; each is the ResourcesType number of the same resource.
/// </summary>
public enum ResourceType
{
	RT_ITEM = (int)ResourcesType.RT_NORMAL,
	RT_PROFILE_FRAME = (int)ResourcesType.RT_LEADERFRAME,
	RT_UPGRADE_RUNE = (int)ResourcesType.RT_RUNE_PROMOTE,
	RT_SIMPLE_SUMMONS_TICKET = (int)ResourcesType.RT_RUNE_PROMOTE
}
