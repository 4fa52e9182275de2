/// <summary>
/// SRBT_CHRISTMASPAKCAGE is 0 and the members count up from it.
/// </summary>
public enum ShopRightButtonType
{
	SRBT_CHRISTMASPAKCAGE
}
