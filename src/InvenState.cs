/// <summary>
/// Territory inventory states: an equipped tile is one being extracted.
/// </summary>
public static class InvenState
{
	public const TerritoryInvenState IS_EQUIP = TerritoryInvenState.TIS_EXTRACTION;
}
