/// <summary>
/// CGC_FOURSTAR is 0 and the members count up from it.
/// </summary>
public enum CharGroupCode
{
	CGC_FOURSTAR,
	CGC_FIVESTAR,
	CGC_LEGEND
}
