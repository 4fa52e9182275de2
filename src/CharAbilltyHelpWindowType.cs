/// <summary>
/// CAHWT_STAT is 0 and the members count up from it.
/// </summary>
public enum CharAbilltyHelpWindowType
{
	CAHWT_STAT,
	CAHWT_SKILL
}
