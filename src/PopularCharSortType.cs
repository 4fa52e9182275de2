/// <summary>
/// The popular-character list's sort. PopularCharItemList casts it to a CharType for the list it
/// asks of PopularCharManager, where CT_MAX is the combined list: so PCST_ALL is CT_MAX's 5, and
/// PCST_MAX follows it.
/// </summary>
public enum PopularCharSortType
{
	PCST_ALL = 5,
	PCST_MAX
}
