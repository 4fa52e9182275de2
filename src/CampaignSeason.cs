/// <summary>
/// Campaign seasons, as CampaignModeSeasonType.
/// </summary>
public enum CampaignSeason
{
	CS_1 = 0,
	CS_2 = 1
}
