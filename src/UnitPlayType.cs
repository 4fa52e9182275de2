/// <summary>
/// UNIT_PVP is 0 and the members count up from it.
/// </summary>
public enum UnitPlayType
{
	UNIT_PVP
}
