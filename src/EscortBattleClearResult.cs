/// <summary>
/// One code, EBCR_XIGNCODE_ERROR at 1; zero matches no member.
/// </summary>
internal enum EscortBattleClearResult
{
    EBCR_XIGNCODE_ERROR = 1
}
