/// <summary>
/// TITLE_MODE is 0 and the members count up from it.
/// </summary>
public enum DartInfoMode
{
	TITLE_MODE
}
