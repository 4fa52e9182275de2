/// <summary>
/// APS_WAIT is 0 and the members count up from it.
/// </summary>
public enum ArenaPhaseState
{
	APS_WAIT,
	APS_PROGRESS,
	APS_WAIT_NEXT,
	APS_END
}
