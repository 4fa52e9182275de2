/// <summary>
/// Goods buy types, which are element types (ElementType).
/// </summary>
public static class BuyType
{
	public const int BUY_TYPE_EN = (int)ElementType.ET_ENERGY;
}
