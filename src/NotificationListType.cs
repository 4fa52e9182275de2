/// <summary>
/// NLT_JOIN_WAITING is 0 and the members count up from it.
/// </summary>
public enum NotificationListType
{
	NLT_JOIN_WAITING
}
