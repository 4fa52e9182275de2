/// <summary>
/// NONE is 0; the ten EST_ kinds take 1 to 10 by declaration order.
/// </summary>
public enum EquipSortType
{
    NONE,
    EST_DEFAULT,
    EST_INVEN_INDEX,
    EST_ATTACK,
    EST_HELTH,
    EST_DEFFENCE,
    EST_CRI_RATE,
    EST_CRI_POWER_RATE,
    EST_GROWTHUP_STUFF,
    EST_TARGET_SELECT_LIST,
    EST_GRADE
}
