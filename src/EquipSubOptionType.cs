/// <summary>
/// Equipment sub options, numbered as EquipmentOptionType; ESOT_MAX is its MAX, the length of the
/// icon tables.
/// </summary>
public enum EquipSubOptionType
{
	ESOT_NONE = (int)EquipmentOptionType.NONE,
	ESOT_MAX = (int)EquipmentOptionType.MAX
}
