/// <summary>
/// Local text codes of the common message box buttons.
/// </summary>
public static class LocalText
{
	public const int BT_OK = 1692;
	public const int BT_CANCEL = 1693;
}

/// <summary>
/// Local text codes of the buy confirmation buttons.
/// </summary>
public enum LOCALTEXT
{
	WAVE_BUY_YES = 1692,
	WAVE_BUY_NO = 1693,
}
