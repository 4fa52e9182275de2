/// <summary>
/// Goods limit count fields: 10001 to 10040 is the band of goods that leave the list once their
/// limit is reached.
/// </summary>
public enum GoodsLimitCountType
{
	GLT_ONCE = 10001,
	GLT_ONCE_MAX = 10040
}
