/// <summary>
/// EQUIPMENT is 0 and so the default; EQUIP_PIECE is 1 and EQUIP_ENCHANT_RESOURCE 2.
/// </summary>
public enum EquipmentTabWindowTabID
{
    EQUIPMENT,
    EQUIP_PIECE,
    EQUIP_ENCHANT_RESOURCE
}
