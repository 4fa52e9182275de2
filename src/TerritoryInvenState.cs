/// <summary>
/// TIS_NONE is 0 and the members count up from it.
/// </summary>
public enum TerritoryInvenState
{
	TIS_NONE,
	TIS_EXTRACTION,
	TIS_EMPTY
}
