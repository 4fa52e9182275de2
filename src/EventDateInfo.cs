/// <summary>
/// Event type numbers passed to EventDateManager.GetEventCountByEventType.
/// </summary>
public static class EventDateInfo
{
	public static class EventType
	{
		/// <summary>
		/// The buff event, counted on a campaign stage clear (OwnerCampaignStageClear).
		/// </summary>
		public const int ET_CAMPAIGN_BUFF = 3;
	}
}
