/// <summary>
/// PURS_NO is 0 and the members count up from it.
/// </summary>
public enum PlatformUnRegStatus
{
	PURS_NO,
	PURS_READY,
	PURS_OK,
	PURS_CANCEL
}
