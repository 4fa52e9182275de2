/// <summary>
/// Campaign seasons, also CampaignModeData's season slots: season 1 is 0 and season 2 is 1;
/// CMST_NUM and MAX are the count, and NONE is -1.
/// </summary>
public enum CampaignModeSeasonType
{
	CAMPAIGN_MODE_NONE_TYPE = -1,
	CMST_SEASON_1 = 0,
	CMST_SEASON_2 = 1,
	SEASON_2 = 1,
	CMST_NUM = 2,
	MAX = 2
}
