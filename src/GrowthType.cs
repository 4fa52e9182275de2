/// <summary>
/// The growth window's contain index that CharInventoryWindow opens: the same values as
/// GrowthWindowType's GWT_SYNTHESIS and GWT_SKILL_TRANSMISSION.
/// </summary>
public enum GrowthType
{
	GT_SYNTHESIS = 5,
	GT_CHAR_SKILL_TRANSMISSION = 6
}
