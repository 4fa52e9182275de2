/// <summary>
/// CAMPAIGN_TYPE_NORMAL is 0 and the members count up from it.
/// </summary>
public enum CampaignType
{
	CAMPAIGN_TYPE_NORMAL
}
