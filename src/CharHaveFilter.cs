/// <summary>
/// CHF_HAVE_ONLY is 0 and the members count up from it.
/// </summary>
public enum CharHaveFilter
{
	CHF_HAVE_ONLY
}
