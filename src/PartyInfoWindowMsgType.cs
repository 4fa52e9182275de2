/// <summary>
/// PIWMT_NONE is 0 and the members count up from it.
/// </summary>
public enum PartyInfoWindowMsgType
{
	PIWMT_NONE,
	PIWMT_LEAVE
}
