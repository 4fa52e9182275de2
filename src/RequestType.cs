/// <summary>
/// Kind of a WebRequestBasic, shown in its error log.
/// </summary>
public enum RequestType
{
	RT_NONE = 0,
}
