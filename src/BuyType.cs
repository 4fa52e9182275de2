/// <summary>
/// Goods buy types, which are element types (ElementType). BUY_TYPE_EN is the store-billed one
/// (ET_CASH), whose price the store names.
/// </summary>
public static class BuyType
{
	public const int BUY_TYPE_EN = (int)ElementType.ET_CASH;
}
