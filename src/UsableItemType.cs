/// <summary>
/// Resource types of usable items: 3 is the experience buff, as GetBuffCount(3) and
/// GetEventCountByEventType(3, 1) count it beside the same lines.
/// </summary>
public enum UsableItemType
{
	UIT_EXP_BUFF30 = 3
}
