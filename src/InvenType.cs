/// <summary>
/// Inventory numbers: item inventory categories (ItemCategoryType) for ItemInvenManager, element
/// types for a viewer.
/// </summary>
public static class InvenType
{
	public const int INVEN_EQUIP = (int)ItemCategoryType.ICT_RANDOMBOX;
	public const int IT_ITEM = (int)ItemCategoryType.ICT_RESOURCES;
	public const int INVEN_ITEM = (int)ItemCategoryType.ICT_RESOURCES;
	public const int IT_CHAR = (int)ElementType.ET_CHAR;
	public const int IT_RUNE = (int)ElementType.ET_EQUIP;
}
