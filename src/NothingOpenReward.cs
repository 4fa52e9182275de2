/// <summary>
/// NS_NONE_REWARD is 0 and the members count up from it.
/// </summary>
public enum NothingOpenReward
{
	NS_NONE_REWARD
}
