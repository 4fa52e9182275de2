/// <summary>
/// ICM_CHAR_TRANSFER is 0 and the members count up from it.
/// </summary>
public enum InvenContentsMode
{
	ICM_CHAR_TRANSFER,
	ICM_CHAR_SYNTHESIS
}
