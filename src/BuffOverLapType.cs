/// <summary>
/// REMOVE_OVERLAP is 0 and the members count up from it.
/// </summary>
public enum BuffOverLapType
{
	REMOVE_OVERLAP
}
