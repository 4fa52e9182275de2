/// <summary>
/// GSV_NORMAL is 0, GSV_FAST 1 and GSV_HALF 2; MAX is 3.
/// </summary>
public enum GameSpeedValue
{
    GSV_NORMAL,
    GSV_FAST,
    GSV_HALF,
    MAX
}
