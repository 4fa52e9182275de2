/// <summary>
/// Goods limit count fields: 10001 to 10040 is the band of goods that leave the list once their
/// limit is reached.
/// </summary>
public enum ShopLimitType
{
	ST_CARD_BUY = 10001,
	ET_DIA_BUY = 10040
}
