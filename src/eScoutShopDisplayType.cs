/// <summary>
/// FREESCOUT_USE is 0 and the members count up from it.
/// </summary>
public enum eScoutShopDisplayType
{
	FREESCOUT_USE,
	FREESCOUT_USE_MAXCOUNT_ZERO
}
