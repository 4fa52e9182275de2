/// <summary>
/// Tabs 0 to 3 by declaration order; GPIUT_INFO is 0 and so the default.
/// </summary>
public enum GamePlayerInfoUITab
{
    GPIUT_INFO,
    GPIUT_DUEL,
    GPIUT_GUILDWAR,
    GPIUT_NEWSTAR_DUEL
}
