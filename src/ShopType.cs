/// <summary>
/// ST_NORMAL is 0 and the members count up from it.
/// </summary>
public enum ShopType
{
	ST_NORMAL,
	ST_COSTUME,
	ST_HOTDEAL_PACKAGE,
	ST_SCOUT,
	ST_SOULITEM,
	ST_HOTDEAL,
	ST_TRADE,
	ST_SCERET,
	ST_TAVERN
}
