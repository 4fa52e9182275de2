/// <summary>
/// CMS_DEFAULT is 0 and the members count up from it.
/// </summary>
public enum CampaignModeState
{
	CMS_DEFAULT,
	CMS_NEXTCHAPTEREVENT,
	CMS_SELECTCHAPTER
}
