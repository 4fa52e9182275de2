/// <summary>
/// Server result codes: errors count from 1, in the order the request handles them, leaving 0 for
/// success.
/// </summary>
public enum GuildwarDateInfoRequestType
{
	GDIRT_OFF = 1
}
