/// <summary>
/// RBS_DISABLE is 0 and the members count up from it.
/// </summary>
public enum RevengeButtonState
{
	RBS_DISABLE,
	RBS_NOMAL,
	RBS_CLEAR
}
