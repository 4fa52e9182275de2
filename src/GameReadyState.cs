/// <summary>
/// RS_NONE is 0 and the members count up from it.
/// </summary>
public enum GameReadyState
{
	RS_NONE
}
