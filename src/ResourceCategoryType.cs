/// <summary>
/// Resource types (past those ResourcesType names), as
/// ResourcesData.GetResourceBasicListByResourcesType takes them.
/// </summary>
public static class ResourceCategoryType
{
	public const int RCT_ABILITY_TICKET = 100;
}
