/// <summary>
/// Element types (ElementType) that a ViewerCardInfo is opened with.
/// </summary>
public static class ViewerType
{
	public const int VT_EQUIPMENT = (int)ElementType.ET_EQUIP;
	public const int VT_RANDOM_BOX_BASIC = (int)ElementType.ET_RANDOM_BOX;
	public const int VT_STORAGE_INVEN_REWARD_ITEM = (int)ElementType.ET_RANDOM_BOX;
}
