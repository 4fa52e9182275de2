/// <summary>
/// None is 0 and so the default; My, Find, Accept and Request take 1 to 4.
/// </summary>
public enum FriendItemType
{
    None,
    My,
    Find,
    Accept,
    Request
}
