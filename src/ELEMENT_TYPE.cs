/// <summary>
/// Element types (ElementType) of an info entry.
/// </summary>
public static class ELEMENT_TYPE
{
	public const int EQUIP_SLOT = (int)ElementType.ET_EQUIP;
}
