/// <summary>
/// SMT_HERO_RECOMMEND is 0 and the members count up from it.
/// </summary>
public enum ScoutModeType
{
	SMT_HERO_RECOMMEND
}
