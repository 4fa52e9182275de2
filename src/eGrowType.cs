/// <summary>
/// A character's grow type (CharBasic._growType), as EquipSlotSelectWindow colours its stars and as IconStar.SetStar
/// and E_CHAR_GROWTH_TYPE take it: 1 and 2 the gold (evolved) grades, 3 the violet (awakened) one; 0 stays silver.
/// </summary>
public enum eGrowType
{
	NORMAL_1 = 1,
	NORMAL_2 = 2,
	VIOLET = (int)GrowType.GT_AWAKEN_COMPLETE
}
