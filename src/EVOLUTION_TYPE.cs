/// <summary>
/// GT_VIOLET is 0 and the members count up from it.
/// </summary>
public enum EVOLUTION_TYPE
{
	GT_VIOLET,
	GT_GOLD
}
