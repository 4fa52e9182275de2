/// <summary>
/// GPCIST_NONE is 0, GPCIST_STAR 1 and GPCIST_LEVEL 2, by declaration order.
/// </summary>
internal enum GamePlayerCharIevenSortType
{
    GPCIST_NONE,
    GPCIST_STAR,
    GPCIST_LEVEL
}
