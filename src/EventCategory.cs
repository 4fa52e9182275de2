/// <summary>
/// EC_LIVE_EVENT is 0 and the members count up from it.
/// </summary>
public enum EventCategory
{
	EC_LIVE_EVENT
}
