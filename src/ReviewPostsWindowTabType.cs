/// <summary>
/// RPWTT_MYPOSTS is 0 and the members count up from it.
/// </summary>
public enum ReviewPostsWindowTabType
{
	RPWTT_MYPOSTS,
	RPWTT_ALL
}
