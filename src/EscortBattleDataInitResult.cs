/// <summary>
/// One code, BE_NOT_ENOUGH at 1; zero matches no member.
/// </summary>
internal enum EscortBattleDataInitResult
{
    BE_NOT_ENOUGH = 1
}
