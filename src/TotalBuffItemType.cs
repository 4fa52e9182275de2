/// <summary>
/// Buff item kinds numbered 0 to 3; the three EXP names are aliases that share values with earlier
/// members, not extra kinds.
/// </summary>
public enum TotalBuffItemType
{
	TBIT_CAMPAIGN_STAR_RESULT,
	TBIT_USE_ITEM_EXP_BUFF,
	TBIT_EVENT_BUFF,
	TBIT_WEEK_BOOST,
	TBIT_STAR_CLEAR_BONUS_EXP = TBIT_CAMPAIGN_STAR_RESULT,
	TBIT_EVENT_EXP_BUFF = TBIT_EVENT_BUFF,
	TBIT_WEEK_BOOST_EXP_BUFF = TBIT_WEEK_BOOST
}
