/// <summary>
/// APMT_DOWNLOAD_FAILED is 0 and the members count up from it.
/// </summary>
public enum AppPatchMsgType
{
	APMT_DOWNLOAD_FAILED,
	APMT_PATCH
}
