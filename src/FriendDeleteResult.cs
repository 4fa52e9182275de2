/// <summary>
/// One code, NONE_COUNT at 1; zero matches no member.
/// </summary>
internal enum FriendDeleteResult
{
    NONE_COUNT = 1
}
