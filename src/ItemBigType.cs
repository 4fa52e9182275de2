/// <summary>
/// Item inventory categories (ItemCategoryType), as ItemInvenManager.GetItemInvenCountByCode takes
/// them.
/// </summary>
public static class ItemBigType
{
	public const int RESOURCE = (int)ItemCategoryType.ICT_RESOURCES;
}
