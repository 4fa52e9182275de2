/// <summary>
/// Item inventory categories, as ItemInvenManager.GetItemInvenCountByCode takes them: resources are
/// category 1, as its other callers (GrowthResourceIcon, EquipUpgradeContain, CurrencyUseMessageBox)
/// and the item reply number them.
/// </summary>
public enum E_ITYPE
{
	E_ITEM_RESOURCES = 1
}
