/// <summary>
/// One code, BE_NOT_ENOUGH at 1, the same value as in EscortBattleDataInitResult.
/// </summary>
internal enum EscortBattleRetryResult
{
    BE_NOT_ENOUGH = 1
}
