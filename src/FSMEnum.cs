/// <summary>
/// One member, MAGIC_TOKEN_FSM, fixed at -1; zero names nothing.
/// </summary>
internal enum FSMEnum
{
    MAGIC_TOKEN_FSM = -1
}
