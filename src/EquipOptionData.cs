/// <summary>
/// Equipment option types; 0 is no option.
/// </summary>
public enum EquipOptionData
{
	NONE
}
