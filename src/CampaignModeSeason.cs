/// <summary>
/// Campaign season types of a stage: 0 is the normal stage.
/// </summary>
public static class CampaignModeSeason
{
	public const int NORMAL_STAGE = 0;
}
