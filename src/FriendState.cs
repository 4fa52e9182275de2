/// <summary>
/// Byte-backed: FS_NORMAL is 0, the default, and FS_NEW is 1.
/// </summary>
public enum FriendState : byte
{
    FS_NORMAL,
    FS_NEW
}
