/// <summary>
/// Build types of GameUtil.GetBuildType: 0 is a live build.
/// </summary>
public static class BuildServerType
{
	public const int BST_LIVE = 0;
	public const int BST_DEV = 1;
	public const int BST_ALPHA = 2;
	public const int BST_RND = 3;
}
