/// <summary>
/// ERO_OVER_LIMIT is 0 and the members count up from it.
/// </summary>
public enum EquipRandomOptionGrade
{
	ERO_OVER_LIMIT
}
