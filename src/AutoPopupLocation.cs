/// <summary>
/// APL_LOBBY is 0 and the members count up from it.
/// </summary>
public enum AutoPopupLocation
{
	APL_LOBBY,
	APL_SCOUT_SHOP,
	APL_SHOP,
	APL_MAX
}
