/// <summary>
/// GWT_LINEFEED is 0 and the members count up from it.
/// </summary>
public enum GameGlobalWordType
{
	GWT_LINEFEED
}
