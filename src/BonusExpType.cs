/// <summary>
/// STAREXP is 0 and the members count up from it.
/// </summary>
public enum BonusExpType
{
	STAREXP,
	SPLITEXP,
	BOOSTEXP,
	WEEKBOOSTEXP
}
