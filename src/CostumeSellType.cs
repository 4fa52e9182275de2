/// <summary>
/// Nine values, 0 to 8 by order; CST_NONE is 0 and CST_BUFF is 8.
/// </summary>
public enum CostumeSellType
{
    CST_NONE,
    CST_NOMAL,
    CST_IN_GAMEEVENT,
    CST_GUILD,
    CST_DUEL,
    CST_WORLD_BOSS,
    CST_DEVIL_CASTLE,
    CST_ARENA,
    CST_BUFF
}
