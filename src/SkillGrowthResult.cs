/// <summary>
/// Server result codes: errors count from 1, in the order the request handles them, leaving 0 for
/// success.
/// </summary>
public enum SkillGrowthResult
{
	SGR_RESOURCES_ERROR = 1,
	SGR_SKILL_MAX_LEVEL = 2,
	SGR_NOT_CURRECT_STUFF = 3
}
