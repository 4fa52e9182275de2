/// <summary>
/// ERR_NONE is 0, the result code the requests here handle as success.
/// </summary>
public enum ErrorCode
{
	ERR_NONE = 0,
}
