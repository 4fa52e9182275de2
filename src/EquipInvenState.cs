/// <summary>
/// Byte-backed, 0 to 2; NORMAL is an alias of EIS_NORMAL at 0.
/// </summary>
public enum EquipInvenState : byte
{
    EIS_NORMAL,
    EIS_NEW,
    EQUIP,
    NORMAL = EIS_NORMAL
}
