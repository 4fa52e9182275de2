/// <summary>
/// CES_DETACH is 0 and the members count up from it.
/// </summary>
public enum CharEquipmentState
{
	CES_DETACH,
	CES_EQUIP
}
