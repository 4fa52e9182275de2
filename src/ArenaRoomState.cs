/// <summary>
/// Arena room states in order: the states before ARS_START, then the turn steps ARS_STEP1 to
/// ARS_STEP6 in a row (a step's index is its distance from ARS_STEP1), then the end states.
/// </summary>
public enum ArenaRoomState
{
	ARS_INIT = 0,
	ARS_DELAY = 1,
	ARS_START = 2,
	ARS_STEP1 = 3,
	ARS_STEP2 = 4,
	ARS_STEP3 = 5,
	ARS_STEP4 = 6,
	ARS_STEP5 = 7,
	ARS_STEP6 = 8,
	ARS_EXCEPTION = 9,
	ARS_DESTROY = 10
}
