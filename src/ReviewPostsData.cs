/// <summary>
/// Constants of the review board.
/// </summary>
public static class ReviewPostsData
{
	/// <summary>
	/// Tab numbers of the review window, compared with ReviewPostsListData.GetReviewPostsTabType.
	/// </summary>
	public static class ReviewPostsTabButtonType
	{
		public const int RPTBT_BEST = 1;
		public const int RPTBT_MY = 2;
	}
}
