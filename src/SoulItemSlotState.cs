/// <summary>
/// Soul item slots as the item tables number them, 1 to 3; NONE is 0, no slot.
/// </summary>
public enum SoulItemSlotState
{
	NONE = 0,
	SISS_SLOT1 = 1,
	SISS_SLOT2 = 2,
	SISS_SLOT3 = 3
}
