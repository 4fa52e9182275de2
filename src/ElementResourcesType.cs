/// <summary>
/// ERT_FIRE_ITEM is 0 and the members count up from it.
/// </summary>
public enum ElementResourcesType
{
	ERT_FIRE_ITEM
}
