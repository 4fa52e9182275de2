/// <summary>
/// Server result codes: CGRT_SUCCESS is 0 and the errors count from 1, in the order the request
/// handles them.
/// </summary>
public enum CharGrowthResultype
{
	CGRT_SUCCESS = 0,
	CGRT_NOT_ENOUGHE_GOLD = 1
}
