/// <summary>
/// NONE is 0 and the members count up from it.
/// </summary>
public enum SpecialModeDungeonState
{
	NONE,
	SMDS_OPEN,
	SMDS_CLOSE
}
