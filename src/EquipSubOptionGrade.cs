/// <summary>
/// F to S are 0 to 6 and MAX is 7; ESOG_LOCK at -1 and ESOG_NEXT_UNLOCK at 10 lie outside that
/// range.
/// </summary>
public enum EquipSubOptionGrade
{
    ESOG_F,
    ESOG_E,
    ESOG_D,
    ESOG_C,
    ESOG_B,
    ESOG_A,
    ESOG_S,
    MAX,
    ESOG_LOCK = -1,
    ESOG_NEXT_UNLOCK = 10
}
