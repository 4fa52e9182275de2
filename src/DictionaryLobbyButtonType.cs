/// <summary>
/// DLBT_CHAR is 0 and so the default; DLBT_SOULITEM is 1.
/// </summary>
public enum DictionaryLobbyButtonType
{
    DLBT_CHAR,
    DLBT_SOULITEM
}
