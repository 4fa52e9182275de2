/// <summary>
/// NONE is 0 and so the default; ESS_SLOT1 is 1 and ESS_SLOT2 is 2.
/// </summary>
public enum EquipSlotState
{
    NONE,
    ESS_SLOT1,
    ESS_SLOT2
}
