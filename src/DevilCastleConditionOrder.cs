/// <summary>
/// DCCO_DEFAULT is 0; the three special orders follow as 1 to 3.
/// </summary>
public enum DevilCastleConditionOrder
{
    DCCO_DEFAULT,
    DCCO_SPECIAL_1,
    DCCO_SPECIAL_2,
    DCCO_SPECIAL_3
}
