/// <summary>
/// Goods limit count fields: 10001 to 10040 is the band of goods that leave the list once their
/// limit is reached.
/// </summary>
public enum LimitCountDataType
{
	LCT_SCOUT_SHOP_1 = 10001,
	LCT_SCOUT_SHOP_40 = 10040
}
