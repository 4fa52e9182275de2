/// <summary>
/// PRMS_STEP_START is 0 and the members count up from it.
/// </summary>
public enum PlatformReviewManagerStep
{
	PRMS_STEP_START,
	PRMS_STEP_A,
	PRMS_STEP_B
}
