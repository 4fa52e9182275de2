/// <summary>
/// Element types (ElementType) that a ViewerCardInfo is opened with.
/// </summary>
public static class ViewerCardInfoType
{
	public const int VCIT_RANDOMBOX = (int)ElementType.ET_RANDOM_BOX;
}
