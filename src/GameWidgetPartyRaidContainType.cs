/// <summary>
/// Two contain kinds, 0 and 1; PRCT_MAX is 2, the count.
/// </summary>
public enum GameWidgetPartyRaidContainType
{
    PRCT_DUNGEON_INFO,
    PRCT_WAVE_SELECT,
    PRCT_MAX
}
