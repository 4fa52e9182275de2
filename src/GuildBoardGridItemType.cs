/// <summary>
/// NONE is -1, so GBGIT_SYSTEM takes 0 and is the default.
/// </summary>
public enum GuildBoardGridItemType
{
    NONE = -1,
    GBGIT_SYSTEM,
    GBGIT_MY,
    GBGIT_OTHER
}
