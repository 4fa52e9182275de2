/// <summary>
/// Shop types of the discounted shops, as GlobalAsset_Icon compares them with the shop type that
/// ShopType gives it: Scout is ShopType.ST_SCOUT (3), SoulShopGroup ShopType.ST_SOULITEM (7).
/// </summary>
public enum eShopCategory
{
	Scout = (int)ShopType.ST_SCOUT,
	SoulShopGroup = (int)ShopType.ST_SOULITEM
}
