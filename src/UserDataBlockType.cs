/// <summary>
/// UDBT_NONE is 0 and the members count up from it.
/// </summary>
public enum UserDataBlockType
{
	UDBT_NONE,
	UDBT_BLOCK_CHAT,
	UDBT_STOP
}
