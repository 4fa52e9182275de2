/// <summary>
/// Reward goods types, which are element types (ElementType).
/// </summary>
public static class RandomGoodsType
{
	public const int RGT_NONE = (int)ElementType.ET_NONE;
	public const int RGT_RESOURCE = (int)ElementType.ET_RESOURCES;
}
