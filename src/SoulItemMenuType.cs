/// <summary>
/// SIMT_DISPLAY is 0 and the members count up from it.
/// </summary>
public enum SoulItemMenuType
{
	SIMT_DISPLAY,
	SIMT_CHANGE,
	SIMT_NEW,
	SIMT_SOUL_ITEM_INVENTORY
}
