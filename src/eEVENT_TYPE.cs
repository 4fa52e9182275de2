/// <summary>
/// ET_BUFF_STATUS is 0 and the members count up from it.
/// </summary>
public enum eEVENT_TYPE
{
	ET_BUFF_STATUS
}
