/// <summary>
/// Holds one result code, NOT_ENOUGH_GOLD at 1, so zero names no member.
/// </summary>
internal enum CharSoulItemLevelUpResult
{
    NOT_ENOUGH_GOLD = 1
}
