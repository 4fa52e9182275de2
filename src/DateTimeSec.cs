/// <summary>
/// Seconds per minute, hour and day; casting to int gives 60, 3600 and 86400.
/// </summary>
public enum DateTimeSec
{
    min = 60,
    hour = 3600,
    day = 86400
}
