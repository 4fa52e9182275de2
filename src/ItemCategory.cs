/// <summary>
/// Item inventory categories (ItemCategoryType), as ItemInvenManager.GetItemInvenByCode takes them.
/// </summary>
public static class ItemCategory
{
	public const int Moneys = (int)ItemCategoryType.ICT_RESOURCES;
}
