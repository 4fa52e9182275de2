/// <summary>
/// ST_SLOT1 is 0 and the members count up from it.
/// </summary>
public enum SlotType
{
	ST_SLOT1,
	ST_SLOT2
}
