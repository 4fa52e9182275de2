/// <summary>
/// Each member is the local text code it names (read as (int) by LobbyButtonBanState and the lobby package timers).
/// </summary>
public enum SystemLocalTextType
{
	SLT_GOTO_NORMAL = 1495,
	SLT_ENTER = 30000,
	SLT_TIME_HOUR = 10,
	SLT_REMAIN = 1116,
	SLT_TIME_MIN = 9,
	SLT_SECONDLY_COUNTING = 1418
}
