/// <summary>
/// E_ITEM_RESOURCES is 0 and the members count up from it.
/// </summary>
public enum E_ITYPE
{
	E_ITEM_RESOURCES
}
