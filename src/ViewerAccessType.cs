/// <summary>
/// The viewer card's access types: ViewerCardInfo takes the member as its element type, and ViewerCardWindow compares it with
/// ElementType's members, so VAT_SOULITEM is ET_SOUL_ITEM's 19.
/// </summary>
public enum ViewerAccessType
{
	VAT_SOULITEM = (int)ElementType.ET_SOUL_ITEM
}
