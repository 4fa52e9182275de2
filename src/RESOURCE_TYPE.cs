/// <summary>
/// RES_GOLD is 0 and the members count up from it.
/// </summary>
public enum RESOURCE_TYPE
{
	RES_GOLD,
	RES_AP,
	RES_ITEM
}
