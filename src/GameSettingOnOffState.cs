/// <summary>
/// GSOOS_STATE_ON is 0 and the members count up from it.
/// </summary>
public enum GameSettingOnOffState
{
	GSOOS_STATE_ON,
	GSOOS_STATE_OFF
}
