/// <summary>
/// ARENA_USER_INDEX_OWNER is 0 and the members count up from it.
/// </summary>
public enum ArenaUDPUserIndex
{
	ARENA_USER_INDEX_OWNER,
	ARENA_USER_INDEX_OBSERVER
}
