/// <summary>
/// Log thresholds compared with AppMonitor.GetCurrentLevel(): a warning is written when the
/// current level is above Error, that is in every scene after the first.
/// </summary>
public static class LogLevel
{
	public const int Error = 0;
}
