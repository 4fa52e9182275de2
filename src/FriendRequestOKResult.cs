/// <summary>
/// Codes 1 to 3: owner limit, other limit and request cancel.
/// </summary>
internal enum FriendRequestOKResult
{
    OWNER_FRIEND_MAX_LIMIT = 1,
    OTHER_FRIEND_MAX_LIMIT,
    FRIEND_REQUEST_CANCEL
}
