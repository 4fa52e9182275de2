/// <summary>
/// A character's slot as the windows send it (ViewerCardInfo's count: SoulItemSlotState and
/// EquipSlotState, where 0 is none): ST_SLOT1 is 1, ST_SLOT2 is 2.
/// </summary>
public enum SlotType
{
	ST_SLOT1 = 1,
	ST_SLOT2
}
