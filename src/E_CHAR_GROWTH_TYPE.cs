/// <summary>
/// A character's grow type (CharBasic._growType), as eCharGrowType and its reader IconStar.SetStar
/// and CharInventoryGridItem.SetCharName take it: 1 and 2 the gold grades, 3 the violet (awakened) one.
/// </summary>
public enum E_CHAR_GROWTH_TYPE
{
	CGT_ABLE = 1,
	CGT_COMPLETE = 2,
	CGT_VIOLET = 3
}
