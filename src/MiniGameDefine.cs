/// <summary>
/// Holds a time constant: the seconds in one hour, 60 × 60.
/// </summary>
public static class MiniGameDefine
{
	public const int ONE_HOUR_TO_SEC = 3600;
}
