/// <summary>
/// NST_OPEN is 0 and the members count up from it.
/// </summary>
public enum NewStateType
{
	NST_OPEN
}
