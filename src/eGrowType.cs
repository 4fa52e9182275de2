/// <summary>
/// A character's grow type: the two normal grades, then violet as E_CHAR_GROWTH_TYPE has it.
/// </summary>
public enum eGrowType
{
	NORMAL_1 = 0,
	NORMAL_2 = 1,
	VIOLET = (int)GrowType.GT_AWAKEN_COMPLETE + 1
}
