/// <summary>
/// The grow inventory's mode that the skill transmission and synthesis contains set: the same
/// values as GrowthWindowType's GWT_SKILL_TRANSMISSION and GWT_SYNTHESIS, which the inventory
/// compares it with.
/// </summary>
public enum InvenContentsMode
{
	ICM_CHAR_TRANSFER = 6,
	ICM_CHAR_SYNTHESIS = 5
}
