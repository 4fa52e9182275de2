/// <summary>
/// STT_NONE is 0 and the members count up from it.
/// </summary>
public enum ShopTabType
{
	STT_NONE,
	STT_AP,
	STY_GOLD,
	STY_JEWELRY,
	STT_SOULITEM_S3,
	STT_SOULITEM_S5,
	STY_RECOMMEND,
	STY_HONOR,
	STY_PACKAGE,
	STT_USEGOODS
}
