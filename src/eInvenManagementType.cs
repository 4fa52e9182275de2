/// <summary>
/// INVEN_MANAGEMENT_SALE is 0 and the members count up from it.
/// </summary>
public enum eInvenManagementType
{
	INVEN_MANAGEMENT_SALE
}
