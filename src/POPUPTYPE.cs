/// <summary>
/// POPUP_EQUIPMENT is 2, the equipment element type (ElementType.ET_EQUIP) that CharInventoryWindow hands the
/// equipment window in a ViewerCardInfo, as the card and the lobby's shortcut pass 2; the viewers count up from
/// it as CharViewerType reads them: POPUP_CHAR_INVEN_VIEWER 3 (CVT_INVEN_SELECT, the inventory's card, as the
/// shortcut's card tabs pass 3), POPUP_CHAR_TOTAL_VIEWER 4.
/// </summary>
public enum POPUPTYPE
{
	POPUP_EQUIPMENT = 2,
	POPUP_CHAR_INVEN_VIEWER,
	POPUP_CHAR_TOTAL_VIEWER
}
