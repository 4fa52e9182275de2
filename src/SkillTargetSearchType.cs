/// <summary>
/// STST_FIRST is 0 and the members count up from it.
/// </summary>
public enum SkillTargetSearchType
{
	STST_FIRST,
	STST_LAST,
	STST_RANDOM,
	STST_SECOND,
	STST_SUPPORT_NEXT_SEQUENCE,
	STST_STARTBUFF
}
