/// <summary>
/// Each member is the local text code it names (read as (int) by the package and festival windows).
/// </summary>
public enum FixLocalIndex
{
	FLD_PACKAGE_GET_REWARD_NOT_YET = 9301,
	FLD_FESTIVAL_SYSTEM_REQUIRE_LEVEL = 9302,
	FLD_PACKAGE_COMPLETE_GET = 9303,
	FLD_FESTIVAL_INACTIVE = 9304,
	FLD_PERIOD = 9305,
	FLD_ABOUT_SOON = 9306,
	FLD_REMAIN_DAY = 11,
	FLD_HOUR = 10,
	FLD_MIN = 9,
	FLD_SEC = 8,
	FLD_FESTIVAL_EXTEND = 9307,
	FLD_OBTAIN_ITEM_COUNT = 9308,
	FLD_UNTIL_THE_END = 9309
}
