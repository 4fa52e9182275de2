/// <summary>
/// SL_CAMPAIGN is 0 and the members count up from it.
/// </summary>
public enum ScreenLevel
{
	SL_CAMPAIGN
}
