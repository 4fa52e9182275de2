/// <summary>
/// SSV_OPEN is 0 and the members count up from it.
/// </summary>
public enum StageButtonValue
{
	SSV_OPEN,
	SSV_CLEAR_LIMIT,
	SSV_CLEAR
}
