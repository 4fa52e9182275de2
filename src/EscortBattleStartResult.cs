/// <summary>
/// Codes 1 to 7 in declaration order; zero matches no member.
/// </summary>
internal enum EscortBattleStartResult
{
    TARGET_HEALTH_ZERO = 1,
    BE_USE_RESULT,
    DUMMY_NONE_GOLD,
    DUMMY_NONE_CODE,
    FRIEND_LIMIT_USE_SECONDS,
    FRIEND_NONE_USER,
    FRIEND_LEADER_CHANGE
}
