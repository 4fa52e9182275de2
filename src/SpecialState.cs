/// <summary>
/// NONE is 0 and the members count up from it.
/// </summary>
public enum SpecialState
{
	NONE,
	FAVORITE,
	LOCK_FAVORITE,
	LOCK
}
