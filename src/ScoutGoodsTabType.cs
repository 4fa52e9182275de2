/// <summary>
/// SGTT_MAIN is 0 and the members count up from it.
/// </summary>
public enum ScoutGoodsTabType
{
	SGTT_MAIN,
	SGTT_TAB1,
	SGTT_TAB2,
	SGTT_TAB3,
	SGTT_TAB4,
	SGTT_TAB5
}
