/// <summary>
/// CHF_HAVE_ONLY goes where the character type filter goes (synthesis and skill transmission's lists, the owned
/// characters of every type), so it takes that filter's every-type value, CharSortType.CHAR_TYPE_ALL (5).
/// </summary>
public enum CharHaveFilter
{
	CHF_HAVE_ONLY = 5
}
