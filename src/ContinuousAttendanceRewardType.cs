/// <summary>
/// Two values in order: CART_FIRST is 0, the default, and CART_SECOND is 1.
/// </summary>
public enum ContinuousAttendanceRewardType
{
    CART_FIRST,
    CART_SECOND
}
