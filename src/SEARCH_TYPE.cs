/// <summary>
/// SINGLE is 0 and the members count up from it.
/// </summary>
public enum SEARCH_TYPE
{
	SINGLE
}
