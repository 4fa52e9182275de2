/// <summary>
/// Character grow types of CharBasic that do not level up: negative, as their readers take them
/// (CharEquipmentSmallMenu refuses equipment to a negative grow type, and the inventory refuses the
/// favourite mark where InvenBasic.IsFavoritePossibleChar is true, below CGT_NO_LEVELUP), the grow
/// types 0 and up levelling up. As GrowType numbers them: CGT_NO_LEVELUP is GT_NO_GROW (-1); growth
/// material, which evolves but keeps its level (InvenBasic.GrowthUP), GT_EVOLUTION_STUFF (-5).
/// </summary>
public static class CHARACTER_GROWTYPE
{
	public const int CGT_NO_LEVELUP = -1;
	public const int CGT_CHAR_GROWTHMATERIAL = -5;
}
