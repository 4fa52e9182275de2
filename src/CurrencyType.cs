/// <summary>
/// A currency as its readers take it: an element type (UserDataManager.RemoveUserCurrencyByClient,
/// LocalTextData.GetCurrencyMentLack), so GOLD is ElementType.ET_GOLD.
/// </summary>
public enum CurrencyType
{
	GOLD = ElementType.ET_GOLD
}
