/// <summary>
/// IIS_NORMAL is 0 and the members count up from it.
/// </summary>
public enum ItemInvenStateType
{
	IIS_NORMAL
}
