/// <summary>
/// CWOP_CHARWINDOW is 0 and so the default open type.
/// </summary>
public enum CostumeWindowOpenType
{
    CWOP_CHARWINDOW,
    CWOP_SHOPWINDOW,
    CWOP_INVENWINDOW
}
