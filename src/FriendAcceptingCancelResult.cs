/// <summary>
/// One code, ALREADY_FRIEND at 1; zero matches no member.
/// </summary>
internal enum FriendAcceptingCancelResult
{
    ALREADY_FRIEND = 1
}
