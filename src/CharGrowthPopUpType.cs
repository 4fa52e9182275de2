/// <summary>
/// GPT_EVOLUTION is 0 and the members count up from it.
/// </summary>
public enum CharGrowthPopUpType
{
	GPT_EVOLUTION,
	GPT_LEVEL_UP,
	GPT_LEVEL_UP_ALL,
	GPT_LEVEL_UP_ARENA
}
