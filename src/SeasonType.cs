/// <summary>
/// ST_1 is 0 and the members count up from it.
/// </summary>
public enum SeasonType
{
	ST_1,
	SEASONTYPE_SPRING
}
