/// <summary>
/// MWD_02_SHOP_02 is 0 and the members count up from it.
/// </summary>
public enum MissionWeelkyDetail
{
	MWD_02_SHOP_02
}
