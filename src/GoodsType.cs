/// <summary>
/// GST_CHAR is 0 and the members count up from it.
/// </summary>
public enum GoodsType
{
	GST_CHAR
}
