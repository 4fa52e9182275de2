/// <summary>
/// Values are implicit from 0, so inserting or reordering entries renumbers later ones.
/// </summary>
public enum TotalBuffItemType
{
	TBIT_CAMPAIGN_STAR_RESULT,
	TBIT_USE_ITEM_EXP_BUFF,
	TBIT_EVENT_BUFF,
	TBIT_WEEK_BOOST
}
