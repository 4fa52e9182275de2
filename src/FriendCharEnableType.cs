/// <summary>
/// FCET_FRIEND_ASSIST is 0 and so the default; the not-friend kind is 1.
/// </summary>
public enum FriendCharEnableType
{
    FCET_FRIEND_ASSIST,
    FCET_NOT_FRIEND_ASSIST
}
