/// <summary>
/// STST_FIRST is 1 and the members count up from it: a skill's _searchType, which BattlePlayLibrary.SearchTarget
/// reads (1 first, 2 last, 4 second, 5 the next in turn) and SkillInfoData's target texts index from 1 (6 the start buff's, 373).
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
