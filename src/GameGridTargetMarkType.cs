/// <summary>
/// Mark kinds 0 to 2; MAX is 3, the count of members before it.
/// </summary>
internal enum GameGridTargetMarkType
{
    GGTMT_ATTACK,
    GGTMT_BUFF,
    GGTMT_LINE,
    MAX
}
