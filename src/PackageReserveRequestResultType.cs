/// <summary>
/// Server result codes: PRRRT_OK is 0 and the errors count from 1, in the order the request handles
/// them.
/// </summary>
public enum PackageReserveRequestResultType
{
	PRRRT_OK = 0,
	PRRRT_ALREADY_RESERVE = 1
}
