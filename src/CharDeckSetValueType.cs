/// <summary>
/// CDSVT_DAMAGE_RATE is 0 and the members count up from it.
/// </summary>
public enum CharDeckSetValueType
{
	CDSVT_DAMAGE_RATE,
	CDSVT_HELATH_RATE,
	CDSVT_DODGE_RATE,
	CDSVT_UNION_ATTACK
}
