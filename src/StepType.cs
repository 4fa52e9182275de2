/// <summary>
/// ST_DUNGEON_PROLOUGE is 0 and the members count up from it.
/// </summary>
public enum StepType
{
	ST_DUNGEON_PROLOUGE,
	ST_LV_UP
}
