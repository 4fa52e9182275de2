/// <summary>
/// Item numbers: inventory categories (ItemCategoryType) for the item inventory, the element type
/// of gold, and the resource types of the energy items.
/// </summary>
public static class ItemType
{
	public const int IT_PRODUCT_RANDOM_BOX = (int)ItemCategoryType.ICT_RANDOMBOX;
	public const int IT_RESOURCES = (int)ItemCategoryType.ICT_RESOURCES;
	public const int IT_RESOURCES_ETC = (int)ItemCategoryType.ICT_RESOURCES;
	public const int ItemType_Resource = (int)ItemCategoryType.ICT_RESOURCES;
	public const int IT_GOLD = (int)ElementType.ET_GOLD;
	public const int ENERGY = (int)ResourcesType.RT_CHARGE_MOVEMENT;
	public const int PEPSI = (int)ResourcesType.RT_STAMINA_AWAKE;
}
