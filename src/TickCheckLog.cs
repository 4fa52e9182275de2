/// <summary>
/// Normal or warning level for tick-check log entries; normal is zero, so it is the default.
/// </summary>
public enum TickCheckLog
{
    TCL_NORMAL,
    TCL_WARNING
}
