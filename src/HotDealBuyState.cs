/// <summary>
/// HDBS_INACTIVE is 0 and the members count up from it.
/// </summary>
public enum HotDealBuyState
{
	HDBS_INACTIVE,
	HDBS_BUY_INIT
}
