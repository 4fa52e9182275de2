/// <summary>
/// Result codes of a request; RRC_OK, the only member, is 0.
/// </summary>
public enum RequestResultCode
{
	RRC_OK = 0,
}
