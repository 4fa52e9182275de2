/// <summary>
/// Item inventory categories (ItemCategoryType) for ItemInvenManager; MIT_RANDOMBOX is the element
/// type a random box viewer opens with.
/// </summary>
public static class ItemInvenType
{
	public const int IIT_INVEN = (int)ItemCategoryType.ICT_RESOURCES;
	public const int IIT_RESOURCES = (int)ItemCategoryType.ICT_RESOURCES;
	public const int MIT_RANDOMBOX = (int)ElementType.ET_RANDOM_BOX;
}
