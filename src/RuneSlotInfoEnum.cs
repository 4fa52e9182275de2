/// <summary>
/// FIRST is 0 and the members count up from it.
/// </summary>
public enum RuneSlotInfoEnum
{
	FIRST,
	SECOND
}
