/// <summary>
/// Constants of items.
/// </summary>
public static class ItemBasic
{
	/// <summary>
	/// Item inventory categories, as ItemInvenManager.GetItemInvenCountByCode takes them.
	/// </summary>
	public static class ItemType
	{
		public const int RESOURCE = 1;
	}
}
