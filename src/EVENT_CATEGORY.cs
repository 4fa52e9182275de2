/// <summary>
/// EC_SHARE is 0 and the members count up from it.
/// </summary>
public enum EVENT_CATEGORY
{
	EC_SHARE
}
