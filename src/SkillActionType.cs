/// <summary>
/// SAT_NORMAL is 0 and the members count up from it.
/// </summary>
public enum SkillActionType
{
	SAT_NORMAL,
	SAT_PIERCING,
	SAT_SPREAD,
	SAT_RANGE1,
	SAT_RANGE2,
	SAT_RANGE_X,
	SAT_REVERSE_PIERCING,
	SAT_RANGE_TRIANGLE,
	SAT_SPREAD_HORIZONTAL
}
