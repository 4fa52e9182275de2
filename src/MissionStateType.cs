/// <summary>
/// Mission states: a completed prior mission is one whose reward was received.
/// </summary>
public static class MissionStateType
{
	public const MissionInvenState COMPLETED = MissionInvenState.MIS_GOTREWARD;
}
