/// <summary>
/// CGIST_NONE is 0, CGIST_STAR 1 and CGIST_LEVEL 2, by declaration order.
/// </summary>
public enum EquipGrowInventorySortType
{
    CGIST_NONE,
    CGIST_STAR,
    CGIST_LEVEL
}
