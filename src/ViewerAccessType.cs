/// <summary>
/// VAT_SOULITEM is 0 and the members count up from it.
/// </summary>
public enum ViewerAccessType
{
	VAT_SOULITEM
}
