/// <summary>
/// Error codes 1 to 4 in declaration order; zero matches no member.
/// </summary>
public enum EnemyArenaBattleDeckSetRequestResult
{
    EABDSR_INVALID_ROOM = 1,
    EABDSR_ENEMY_GIVEUP,
    EABDSR_ENEMY_BREAKAWAY,
    EABDSR_ALREADY_OWNER_GIVEUP
}
