/// <summary>
/// SIDT_FIXED_S3 is 0 and the members count up from it.
/// </summary>
public enum SoulItemDisplayType
{
	SIDT_FIXED_S3,
	SIDT_FIXED_S5
}
