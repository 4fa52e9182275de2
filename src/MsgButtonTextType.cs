/// <summary>
/// The text codes of a message box's buttons: the same codes that DuelModeWindow passes for its
/// "save the changed deck?" box (2330, 2331).
/// </summary>
public enum MsgButtonTextType
{
	MBTD_YES = 2330,
	MBTD_NO = 2331
}
