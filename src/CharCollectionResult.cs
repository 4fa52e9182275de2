/// <summary>
/// Server result codes: errors count from 1, in the order the request handles them, leaving 0 for
/// success.
/// </summary>
public enum CharCollectionResult
{
	CCR_XML_FIND = 1,
	CCR_UNIQUECODE_NOT_MATCH = 2,
	CCR_NOT_REGIST = 3,
	CCR_CHAR_NOT_COLLECTION_NA = 4,
	CCR_NOT_CLEAR_QUEST = 5,
	CCR_NOT_REGISTER = 6,
	CCR_REWARD_STATE_FIND = 7
}
