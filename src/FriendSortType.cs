/// <summary>
/// Sort keys 0 to 3; Connect is 0 and so the default.
/// </summary>
public enum FriendSortType
{
    Connect,
    Level,
    DuelRating,
    NewStarDuelRating
}
