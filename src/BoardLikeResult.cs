/// <summary>
/// Server result codes: errors count from 1, in the order the request handles them, leaving 0 for
/// success.
/// </summary>
public enum BoardLikeResult
{
	BLR_ALREADY_LIKE = 1,
	BLR_EXCEPTION = 2
}
