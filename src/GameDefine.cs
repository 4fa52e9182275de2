/// <summary>
/// Time units in seconds and hours, and the soul item sort priorities.
/// </summary>
public static class GameDefine
{
	public const int SEC_MIN = 60;
	public const int SEC_HOUR = 3600;
	public const int SEC_DAY = 86400;
	public const int TIME_24 = 24;

	public enum _SoulItemSortInfoPriority
	{
		SISIP_NONE,
		SISIP_SELECT_WINDOW,
	}
}
