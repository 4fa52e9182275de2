/// <summary>
/// ALLDISABLE is 0 and so the default; the two ACTIVE_ kinds are 1 and 2.
/// </summary>
public enum GamePlayerInfoCardGuildButtonType
{
    ALLDISABLE,
    ACTIVE_INFO,
    ACTIVE_INVITE
}
