/// <summary>
/// WEAK is 0 and the members count up from it.
/// </summary>
public enum EBAND_SET_TYPE
{
	WEAK
}
