/// <summary>
/// Account value constants.
/// </summary>
public static class AccountData
{
	/// <summary>
	/// The account's currencies as ElementType numbers: gold (G) and paid jewels (P).
	/// </summary>
	public static class DataType
	{
		public const int ACCDATA_GVALUE = (int)ElementType.ET_GOLD;
		public const int ACCDATA_PVALUE = (int)ElementType.ET_JEWELRY;
	}
}
