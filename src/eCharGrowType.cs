/// <summary>
/// The characters' grow types (CharBasic._growType) as IconStar.SetStar colours their stars: 0 a plain character's
/// (silver), 1 and 2 the evolved ones' (gold), 3 the awakened one's (violet), which the name colours of
/// CharInventoryGridItem.SetCharName also read apart from the other grown types.
/// </summary>
public enum eCharGrowType
{
	Awake = 3,
	Evolution = 1,
	DoubleEvolution = 2
}
