/// <summary>
/// Equipment main option types, as EquipmentOptionType: EMOT_NONE is no option.
/// </summary>
public enum EquipMainOptionType
{
	EMOT_NONE = (int)EquipmentOptionType.NONE
}
