/// <summary>
/// NDVT_NOT_USE is 0 and the members count up from it.
/// </summary>
public enum NotificationValueType
{
	NDVT_NOT_USE,
	NDVT_ON,
	NDVT_OFF
}
