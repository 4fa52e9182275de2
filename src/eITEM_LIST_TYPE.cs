/// <summary>
/// Resource types of buff items: 3 is the experience buff, as GetBuffCount(3) and
/// GetEventCountByEventType(3, 1) count it beside the same lines.
/// </summary>
public enum eITEM_LIST_TYPE
{
	STATUS_BUFF = 3
}
