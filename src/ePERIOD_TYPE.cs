/// <summary>
/// OT_WEEK is 0 and the members count up from it.
/// </summary>
public enum ePERIOD_TYPE
{
	OT_WEEK
}
