/// <summary>
/// Result codes for territory enemy-inventory search and shop requests. Only the search result has
/// an OK value at zero; the shop results start at one.
/// </summary>
public enum TerritorySearchEnemyInvenRequestResult
{
	TSEIRR_OK,
	TSEIRR_NOT_ENOUGH_GOLD,
	TSEIRR_NOT_MATCH
}
public enum TerritoryShopBuyRequestResult
{
	TSBRR_NOT_ENOUGH_GOODS = 1,
	TSBRR_SHOP_REFRESH,
	TSBRR_BUY_LIMIT
}
public enum TerritoryShopRefreshRequestResult
{
	TSRRR_NOT_ENOUGH_GOODS = 1
}
public enum TerritoryShopSlotOpenRequestResult
{
	TSSORR_NOT_ENOUGH_GOODS = 1,
	TSSORR_LIMIT_SLOT
}
