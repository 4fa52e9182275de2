/// <summary>
/// Equipment option types, as EquipmentOptionType: EO_NONE is no option.
/// </summary>
public enum EquipmentOption
{
	EO_NONE = (int)EquipmentOptionType.NONE
}
