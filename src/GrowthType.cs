/// <summary>
/// GT_SYNTHESIS is 0 and the members count up from it.
/// </summary>
public enum GrowthType
{
	GT_SYNTHESIS,
	GT_CHAR_SKILL_TRANSMISSION
}
