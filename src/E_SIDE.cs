/// <summary>
/// MY_SIDE is 0 and the members count up from it.
/// </summary>
public enum E_SIDE
{
	MY_SIDE
}
