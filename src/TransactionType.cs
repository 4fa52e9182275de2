/// <summary>
/// ST_BUY is 0 and the members count up from it.
/// </summary>
public enum TransactionType
{
	ST_BUY
}
