/// <summary>
/// Special dungeon modes; NONE and SMT_NONE are both 0.
/// </summary>
public enum SpecialModeType
{
	NONE = 0,
	SMT_NONE = NONE,
	SMT_RUNE = 1,
	SMT_EVENT = 2,
	SMT_GROWTH = 3
}
