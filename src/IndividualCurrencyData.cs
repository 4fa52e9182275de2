/// <summary>
/// Currency constants of client-side currency changes (UserDataManager.RemoveUserCurrencyByClient).
/// </summary>
public static class IndividualCurrencyData
{
	public enum eCURRENCY_TYPE
	{
		CT_GOLD = (int)ElementType.ET_GOLD
	}

	/// <summary>
	/// What the gold was spent on.
	/// </summary>
	public enum eGOLD_TYPE
	{
		GT_EQUIPMENT_DISPOSAL,
		GT_BUY_SAVE_USER_DECK
	}
}
