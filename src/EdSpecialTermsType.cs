/// <summary>
/// ESTT_NONE is 0 and the members count up from it.
/// </summary>
public enum EdSpecialTermsType
{
	ESTT_NONE,
	ESTT_COUNT
}
