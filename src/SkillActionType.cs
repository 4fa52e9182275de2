/// <summary>
/// A skill's area, as SkillBasic._actionType holds it: the numbers that BattlePlayLibrary.SearchMultiTarget and
/// BattleSummaryManager read (1 the target alone, 3 a cross, 4 a square, 5 its line, ...).
/// </summary>
public enum SkillActionType
{
	SAT_NORMAL = 1,
	SAT_PIERCING = 2,
	SAT_SPREAD = 5,
	SAT_RANGE1 = 3,
	SAT_RANGE2 = 4,
	SAT_RANGE_X = 6,
	SAT_REVERSE_PIERCING = 7,
	SAT_RANGE_TRIANGLE = 8,
	SAT_SPREAD_HORIZONTAL = 9
}
