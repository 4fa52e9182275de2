/// <summary>
/// POPUP_EQUIPMENT is 0 and the members count up from it.
/// </summary>
public enum POPUPTYPE
{
	POPUP_EQUIPMENT,
	POPUP_CHAR_INVEN_VIEWER,
	POPUP_CHAR_TOTAL_VIEWER
}
