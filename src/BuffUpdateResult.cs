/// <summary>
/// BUR_NORMAL is 0 and the members count up from it.
/// </summary>
public enum BuffUpdateResult
{
	BUR_NORMAL,
	BUR_REVIVE
}
