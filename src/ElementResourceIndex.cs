/// <summary>
/// CHAR_INVEN_COUNT_MINUS is 0 and the members count up from it.
/// </summary>
public enum ElementResourceIndex
{
	CHAR_INVEN_COUNT_MINUS
}
