/// <summary>
/// ETI_PVP_BONUS is 0 and the members count up from it.
/// </summary>
public enum EventTerritoryID
{
	ETI_PVP_BONUS
}
