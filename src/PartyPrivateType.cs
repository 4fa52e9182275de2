/// <summary>
/// PPT_ALL is 0 and the members count up from it.
/// </summary>
public enum PartyPrivateType
{
	PPT_ALL,
	PPT_OPEN_ONLY
}
