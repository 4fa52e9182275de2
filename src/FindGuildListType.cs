/// <summary>
/// List kinds 0 to 2: find, pending and invitation, by declaration order.
/// </summary>
internal enum FindGuildListType
{
    FT_FINDGUILD,
    FT_PENDING,
    FT_INVITATION
}
