/// <summary>
/// PCST_ALL is 0 and the members count up from it.
/// </summary>
public enum PopularCharSortType
{
	PCST_ALL,
	PCST_MAX
}
