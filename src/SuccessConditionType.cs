/// <summary>
/// SUCCESS_WEEK_BOOST_MISSION is 0 and the members count up from it.
/// </summary>
public enum SuccessConditionType
{
	SUCCESS_WEEK_BOOST_MISSION,
	WEEK_QUEST_SUCCESS
}
