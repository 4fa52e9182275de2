/// <summary>
/// 0 is a plain goods entry, which the scout shop lists; the other display types are kept out of
/// its normal list.
/// </summary>
public enum ShopDisplayType
{
	SDT_MILEAGE = 1,
	SDT_EVENT_COLLECT = 2,
	SDT_GUILD = 3,
	SDT_COLLABO = 4,
	SDT_EVENT_EXCHANGE = 5
}
