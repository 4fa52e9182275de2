/// <summary>
/// RPWTT_ALL is 0 and RPWTT_MYPOSTS 1: a board opens on tab 0 (ReviewPostsListData), and its rows show the delete button
/// and the list reloads the player's own posts on tab 1 (ReviewGridItem, ReviewGrideInventory).
/// </summary>
public enum ReviewPostsWindowTabType
{
	RPWTT_ALL,
	RPWTT_MYPOSTS
}
