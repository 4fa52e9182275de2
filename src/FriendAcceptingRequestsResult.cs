/// <summary>
/// Codes 1 to 5 by order; ALREADY_FRIEND is 4 here, not 1 as in FriendAcceptingCancelResult.
/// </summary>
internal enum FriendAcceptingRequestsResult
{
    LIMIT_FRIEND_LIST = 1,
    LIMIT_FRIEND_ACCEPT_LIST,
    ALREADY_FRIEND_ACCEPT,
    ALREADY_FRIEND,
    NOT_FINDE_USER
}
