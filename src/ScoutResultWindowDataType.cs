/// <summary>
/// SRWDT_SCOUT is 0 and the members count up from it.
/// </summary>
public enum ScoutResultWindowDataType
{
	SRWDT_SCOUT,
	SRWDT_SYNTHESIS
}
