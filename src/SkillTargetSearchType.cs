/// <summary>
/// STST_FIRST is 1 and the members count up from it, as a skill's _searchType that BattlePlayLibrary.SearchTarget reads;
/// SkillInfoData's target texts index by it from 1 (6 the start buff's, 373).
/// </summary>
public enum SkillTargetSearchType
{
	STST_FIRST = 1,
	STST_LAST,
	STST_RANDOM,
	STST_SECOND,
	STST_SUPPORT_NEXT_SEQUENCE,
	STST_STARTBUFF
}
