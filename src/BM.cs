/// <summary>
/// BM_REVIEW is MissionSuccessCondition.MSC_REVIEW_WINDOW_SHOW (57), the condition reported when
/// the review window is shown.
/// </summary>
public enum BM
{
	BM_REVIEW = 57
}
