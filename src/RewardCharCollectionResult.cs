/// <summary>
/// Server result codes: errors count from 1, in the order the request handles them, leaving 0 for
/// success.
/// </summary>
public enum RewardCharCollectionResult
{
	CCR_XML_FIND = 1,
	CCR_NOT_CLEAR_QUEST = 2,
	CCR_ALREADY_REWARD = 3,
	CCR_NOT_REGISTER = 4,
	CCR_NOT_SUPPORT_COUNT = 5
}
