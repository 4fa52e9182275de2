/// <summary>
/// STATE_NONE is 0 and the members count up from it.
/// </summary>
public enum EquipmentStateType
{
	STATE_NONE
}
