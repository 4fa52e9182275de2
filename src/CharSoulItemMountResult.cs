/// <summary>
/// Error codes count up from 1: type 1, already-item 2, char-type 3.
/// </summary>
internal enum CharSoulItemMountResult
{
    CSIMR_TYPE_ERROR = 1,
    CSIMR_ALREADY_ITEM_ERROR,
    CSIMR_CHAR_TYPE__ERROR
}
