/// <summary>
/// TT_COMMON_SECOND is 0 and the members count up from it.
/// </summary>
public enum TextType
{
	TT_COMMON_SECOND,
	TT_COMMON_MINUTES,
	TT_COMMON_HOUR,
	TT_COMMON_DAY
}
