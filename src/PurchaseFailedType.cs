/// <summary>
/// Failure kinds handed to PurchaseManager.OnFailed, in the order it handles them from 0.
/// </summary>
public enum PurchaseFailedType
{
	PFT_NOT_ENOUGH = 0,
	PFT_NONE_GOODS = 1,
	PFT_SALES_TIMEOUT = 2,
	PFT_LIMIT_COUNT = 3,
	PFT_CHANGE_GOODS = 4,
	PFT_TERRITORIAL_INVASION = 5,
	PFT_DUPLICATE_PURCHASE = 6,
	PFT_COSTUME_EVENT_TIMEOVER = 7,
	PFT_COSTUME_SELLTYPE_ERROR = 8,
	PFT_COSTUME_BUYCOUNT_ERROR = 9,
	PFT_SHOP_DISCOUNT_TIMEOUT = 10
}
