/// <summary>
/// Event type numbers (EventDateType): 3 is the experience buff, as GetBuffCount(3) and
/// GetEventCountByEventType(3, 1) count it beside the same lines.
/// </summary>
public enum EventCatecoryType
{
	ECT_EXP_UP = 3
}
