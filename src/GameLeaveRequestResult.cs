/// <summary>
/// Codes 1 to 6 in declaration order; zero matches no member.
/// </summary>
public enum GameLeaveRequestResult
{
    GLRR_NOT_MATCH = 1,
    GLRR_CANT_LEAVE,
    GLRR_ALREADY_LEAVE,
    GLRR_BOOKING_LEAVE,
    GLRR_GUILD_INFO_REMAIN,
    GLRR_GUILD_APPLYING_INFO_REMAIN
}
