/// <summary>
/// NONE is 0 and the members count up from it.
/// </summary>
public enum GAME_REWARD_TYPE
{
	NONE
}
