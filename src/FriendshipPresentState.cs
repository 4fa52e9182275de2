/// <summary>
/// Codes from 1: no friend user is 1 and the present time limit is 2.
/// </summary>
internal enum FriendshipPresentState
{
    NONE_FRIEND_USER = 1,
    LIMIT_PRESENT_SECONDS
}
