/// <summary>
/// BBCT_NONE is 0 and the members count up from it.
/// </summary>
public enum BuffCheckTargetType
{
	BBCT_NONE,
	BBCT_ENEMY,
	BBCT_SELF
}
