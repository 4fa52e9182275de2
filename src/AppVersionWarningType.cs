/// <summary>
/// AVWT_FORCE is 0 and the members count up from it.
/// </summary>
public enum AppVersionWarningType
{
	AVWT_FORCE,
	AVWT_MAJOR_UPDATE,
	AVWT_REVISION_UPDATE
}
