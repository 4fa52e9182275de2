/// <summary>
/// ST_NORMAL is 0 and the members count up from it, except ST_SOULITEM, which is 7: the shop
/// type under which SoulItemShopBuyRequest and ShopDiscountRequest file the soul item (rune) shop's
/// discounts (scout is 3), as SoulItemBuyEffect reads them back.
/// </summary>
public enum ShopType
{
	ST_NORMAL,
	ST_COSTUME,
	ST_HOTDEAL_PACKAGE,
	ST_SCOUT,
	ST_SOULITEM = 7,
	ST_HOTDEAL,
	ST_TRADE,
	ST_SCERET,
	ST_TAVERN
}
