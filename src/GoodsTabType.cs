/// <summary>
/// Goods tabs of the scout shop: from GTT_WEAPON_UP (6, the card scout tab index that
/// ScoutShopSpecialWindow compares with) on, a tab is a rate-up event's.
/// </summary>
public enum GoodsTabType
{
	GTT_WEAPON_UP = 6
}
