/// <summary>
/// ET_COSTUME_RELEASE is 0 and the members count up from it.
/// </summary>
public enum EVENT_TYPE
{
	ET_COSTUME_RELEASE
}
