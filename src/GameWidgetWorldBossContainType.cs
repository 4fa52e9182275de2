/// <summary>
/// Two point kinds, 0 and 1; WBCT_MAX is 2, the count.
/// </summary>
public enum GameWidgetWorldBossContainType
{
    WBCT_CHAR_POINT,
    WBCT_TOTAL_POINT,
    WBCT_MAX
}
