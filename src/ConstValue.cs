/// <summary>
/// Numbers shared by the top bar currency buttons: currency codes (ElementType values), the
/// shop tabs they open and the campaign stage that unlocks the shop.
/// </summary>
public static class ConstValue
{
	public const float ONE_SECOND = 1.0f;

	public const int CT_CRYSTAL_INFINITE = (int)ElementType.ET_CASH;
	public const int CT_DUEL_SWORD = (int)ElementType.ET_DUELSWORD;
	public const int CT_RESOURCE = (int)ElementType.ET_RESOURCES;
	public const int CT_GOLD = (int)ElementType.ET_GOLD;
	public const int CT_JEWELRY = (int)ElementType.ET_JEWELRY;
	public const int CT_ENERGY = (int)ElementType.ET_ENERGY;
	public const int CT_MOVEMENT = (int)ElementType.ET_MOVEMENT;
	public const int CT_MEDAL = (int)ElementType.ET_MEDAL;
	public const int CT_HONOR_POINT = (int)ElementType.ET_HONORPOINT;
	public const int CT_NEWSTAR_DUEL_SWORD = (int)ElementType.ET_NEWSTAR_DUELSWORD;
	public const int CT_MONSTER_HORN = (int)ElementType.ET_MONSTER_HORN;

	/// <summary>
	/// The first campaign season and its normal level.
	/// </summary>
	public const int CT_INDEX_CAMPAIGN = 0;
	public const int CT_INDEX_CHAPTER = 0;

	public const int CATEGORY_SHOP_GOODS_RESOURCE_TYPE = (int)ShopTabType.STY_GOLD;
	public const int CATEGORY_SHOP_CATEGORY_JEWELRY = (int)ShopTabType.STY_JEWELRY;
	public const int CATEGORY_SHOP_TYPE_CRYSTAL = (int)ShopTabType.STT_AP;

	public const int RESOURCE_SHOP_TYPE_FESTIVAL = 1;

	public const int TUTORIAL_STATE_END = (int)NewbieState.NS_CLEAR;
}
