/// <summary>
/// Constants of the review board.
/// </summary>
public static class ReviewPostsData
{
	/// <summary>
	/// Tab numbers of the review window, compared with ReviewPostsListData.GetReviewPostsTabType: the same tabs as
	/// ReviewPostsWindowTabType (0 all posts, best first; 1 the player's own).
	/// </summary>
	public static class ReviewPostsTabButtonType
	{
		public const int RPTBT_BEST = 0;
		public const int RPTBT_MY = 1;
	}
}
