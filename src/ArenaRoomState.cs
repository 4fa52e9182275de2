/// <summary>
/// Arena room states in order: the matching states, then the turn steps ARS_STEP1 to ARS_STEP6 in a
/// row (a step's index is its distance from ARS_STEP1), then ARS_START, the battle that follows
/// step 6 (states before it are the deck turns), then the end states.
/// </summary>
public enum ArenaRoomState
{
	ARS_INIT = 0,
	ARS_DELAY = 1,
	ARS_STEP1 = 2,
	ARS_STEP2 = 3,
	ARS_STEP3 = 4,
	ARS_STEP4 = 5,
	ARS_STEP5 = 6,
	ARS_STEP6 = 7,
	ARS_START = 8,
	ARS_EXCEPTION = 9,
	ARS_DESTROY = 10
}
