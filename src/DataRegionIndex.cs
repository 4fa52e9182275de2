/// <summary>
/// Campaign season slots of CampaignModeData.Data: the default is the first.
/// </summary>
public static class DataRegionIndex
{
	public const int DEFAULT_REGION = 0;
}
