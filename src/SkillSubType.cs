/// <summary>
/// SST_MOVE is 0 and the members count up from it.
/// </summary>
public enum SkillSubType
{
	SST_MOVE,
	SST_MOVE_NOT
}
