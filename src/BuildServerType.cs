/// <summary>
/// Build types of GameUtil.GetBuildType: 0 is a live build, alpha and rnd are the two test builds
/// (BuildType's DQ1 and DQ2), and a dev build is none of those, as GameUtil.IsBuildDevelop reads it
/// after SetDevExcute.
/// </summary>
public static class BuildServerType
{
	public const int BST_LIVE = 0;
	public const int BST_ALPHA = 1;
	public const int BST_RND = 2;
	public const int BST_DEV = 3;
}
