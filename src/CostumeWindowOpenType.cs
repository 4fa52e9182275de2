/// <summary>
/// CWOP_CHARWINDOW is 0 and so the default open type. CWOP_INVENWINDOW is the same window: CostumeShopViewer
/// puts a costume bought there on the character whose inventory index the window holds, which only the
/// character's costume panel (CharCostumeInfo, CWOP_CHARWINDOW) gives it.
/// </summary>
public enum CostumeWindowOpenType
{
    CWOP_CHARWINDOW,
    CWOP_SHOPWINDOW,
    CWOP_INVENWINDOW = CWOP_CHARWINDOW
}
