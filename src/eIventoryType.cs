/// <summary>
/// SIMPLE_TYPE is 0 and the members count up from it.
/// </summary>
public enum eIventoryType
{
	SIMPLE_TYPE,
	DETAIL_TYPE
}
