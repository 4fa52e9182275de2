/// <summary>
/// Viewer modes are numbered 1 to 8 in declaration order; zero names no member.
/// </summary>
public enum CharViewerType
{
    CVT_NORMAL = 1,
    CVT_NEW,
    CVT_INVEN_SELECT,
    CVT_OTHER_PLAYER_CHAR,
    CVT_JUST_DISPLAY_CHAR,
    CVT_INVEN_INFO,
    CVT_MODAL_BATTLE_DISPLAY,
    CVT_MODAL_INVEN_INFO
}
