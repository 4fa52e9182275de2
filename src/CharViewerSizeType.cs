/// <summary>
/// CHAR_VIEWER_SIZE_SHOP is 0 and the members count up from it.
/// </summary>
public enum CharViewerSizeType
{
	CHAR_VIEWER_SIZE_SHOP
}
