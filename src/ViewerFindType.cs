/// <summary>
/// Element types (ElementType) that a ViewerCardInfo is opened with.
/// </summary>
public static class ViewerFindType
{
	public const int COMMON = (int)ElementType.ET_RANDOM_BOX;
}
