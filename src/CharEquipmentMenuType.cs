/// <summary>
/// CEMT_DISPLAY is 0 and the members count up from it.
/// </summary>
public enum CharEquipmentMenuType
{
	CEMT_DISPLAY,
	CEMT_NEW,
	CEMT_RUNE_INVENTORY,
	CEMT_CHANGE
}
