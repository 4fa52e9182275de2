/// <summary>
/// CLT_HARD is 0 and the members count up from it.
/// </summary>
public enum CharLoadType
{
	CLT_HARD,
	CLT_LOW,
	CLT_BACK
}
