/// <summary>
/// PRGT_PROFILEFRAME is 0 and the members count up from it.
/// </summary>
public enum PurchaseRequestGoodsType
{
	PRGT_PROFILEFRAME
}
