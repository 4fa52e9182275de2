/// <summary>
/// Zones 0 to 3; ESCORT_ZONE_BATTLEPOINT aliases EBZT_BATTLE at 1.
/// </summary>
public enum EscortBattleZoneType
{
    EBZT_START,
    EBZT_BATTLE,
    EBZT_SAFETY,
    EBZT_END,
    ESCORT_ZONE_BATTLEPOINT = EBZT_BATTLE
}
