/// <summary>
/// Goods item types, which are element types (ElementType).
/// </summary>
public static class GOODS_ICON
{
	public const int HOTDEALPACKAGE = (int)ElementType.ET_EX_HOTDEAL_PACKAGE;
}
