/// <summary>
/// GT_ULTRA is 0 and the members count up from it.
/// </summary>
public enum Grade
{
	GT_ULTRA,
	BASIC
}
