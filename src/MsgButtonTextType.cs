/// <summary>
/// MBTD_YES is 0 and the members count up from it.
/// </summary>
public enum MsgButtonTextType
{
	MBTD_YES,
	MBTD_NO
}
