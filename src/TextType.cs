/// <summary>
/// Each member is the local text code of its unit (read as (int) by SecondGauge).
/// </summary>
public enum TextType
{
	TT_COMMON_SECOND = 8,
	TT_COMMON_MINUTES = 9,
	TT_COMMON_HOUR = 10,
	TT_COMMON_DAY = 11
}
