// Stands in for the AppsFlyer plug-in's in-app event names and parameter keys that the game uses.
public static class AFInAppEvents
{
	public const string PURCHASE = "af_purchase";
	public const string CONTENT_ID = "af_content_id";
	public const string CONTENT_TYPE = "af_content_type";
	public const string QUANTITY = "af_quantity";
	public const string REVENUE = "af_revenue";
	public const string CURRENCY = "af_currency";
}
