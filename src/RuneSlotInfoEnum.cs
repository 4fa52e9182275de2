/// <summary>
/// FIRST is 1 and SECOND 2: CharInventoryRuneSlotInfo hands its state to the rune's card as the slot (the
/// ViewerCardInfo count), which the equipment menu and its requests read 1-based (slot_type 1 or 2), as the
/// card's slot taps and the slot select window pass them.
/// </summary>
public enum RuneSlotInfoEnum
{
	FIRST = 1,
	SECOND
}
