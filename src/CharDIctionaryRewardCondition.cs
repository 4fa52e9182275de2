/// <summary>
/// CDRC_GET is 0 and the members count up from it.
/// </summary>
public enum CharDIctionaryRewardCondition
{
	CDRC_GET,
	CDRC_AWAKEN,
	CDRC_MAX_LEVEL,
	CDRC_SKILL_LEVEL
}
