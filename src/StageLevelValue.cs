/// <summary>
/// Stage levels 0 to 2, the three slots UserCampaignManager keeps per season; normal is the first
/// level and hard the second, and SLV_LEVEL_MAX is the count.
/// </summary>
public enum StageLevelValue
{
	SLV_LEVEL1 = 0,
	SLV_NORMAL = SLV_LEVEL1,
	SLV_LEVEL2 = 1,
	SLV_HARD = SLV_LEVEL2,
	SLV_LEVEL3 = 2,
	SLV_LEVEL_MAX = 3
}
