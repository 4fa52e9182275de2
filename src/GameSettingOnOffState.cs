/// <summary>
/// GSOOS_STATE_OFF is 0 and GSOOS_STATE_ON 1, as the settings' readers take 1 as on.
/// </summary>
public enum GameSettingOnOffState
{
	GSOOS_STATE_OFF,
	GSOOS_STATE_ON
}
