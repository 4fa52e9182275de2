/// <summary>
/// AMS_INVITE_REQUEST is 0 and the members count up from it.
/// </summary>
public enum ArenaMachingState
{
	AMS_INVITE_REQUEST,
	AMS_CANCEL_REQUEST,
	AMS_MATCHING_REQUEST
}
