/// <summary>
/// Campaign season slots of CampaignModeData.Data: the first season is 0, the sub season 1.
/// </summary>
public static class CampaignModeType
{
	public const int CMT_NORMAL = 0;
	public const int CMT_SEASON1 = 0;
	public const int CMT_SUB = 1;
}
