/// <summary>
/// Campaign data slots of CampaignModeData.Data.
/// </summary>
public enum CampaignIndexType
{
	STAGE_MODE = 0,
	AUTOBATTLE = 1
}
