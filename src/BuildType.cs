/// <summary>
/// BT_LIVE is 0 and the members count up from it.
/// </summary>
public enum BuildType
{
	BT_LIVE,
	BT_DQ1,
	BT_DQ2
}
