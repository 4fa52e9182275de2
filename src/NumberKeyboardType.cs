/// <summary>
/// NKBT_FULLBUTTON is 0 and the members count up from it.
/// </summary>
public enum NumberKeyboardType
{
	NKBT_FULLBUTTON,
	NKBT_STRINGKEYBOARD,
	NKBT_ONLYNUMBERBUTTON
}
