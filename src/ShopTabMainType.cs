/// <summary>
/// STMT_SOULITEM is 0 and the members count up from it.
/// </summary>
public enum ShopTabMainType
{
	STMT_SOULITEM
}
