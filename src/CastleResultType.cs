/// <summary>
/// Server result codes: SUCCESS is 0 and the errors count from 1, in the order the request handles
/// them.
/// </summary>
public enum CastleResultType
{
	SUCCESS = 0
}
