/// <summary>
/// Mission states: NONE is no state a mission takes.
/// </summary>
public static class MissionState
{
	public const MissionInvenState MISSIONSTATE_NONE = (MissionInvenState)(-1);
}
