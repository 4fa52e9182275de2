/// <summary>
/// ERO_OVER_LIMIT is 10: the mark of a closed slot that the next grade opens, as
/// EquipSubBasic.GetEquipRandomOptions gives it at power grades 2, 5 and 8
/// (EquipmentOptionType.ECT_MASTER_TOOL_CLOSE_SUB_OPTION); the upgrade effect shows that slot's new option.
/// </summary>
public enum EquipRandomOptionGrade
{
	ERO_OVER_LIMIT = 10
}
