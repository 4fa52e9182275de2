/// <summary>
/// Scene indexes by group, as LoadingManager takes them; they are LevelType values.
/// </summary>
public static class GroupSceneManager
{
	public static class SceneType
	{
		public const int BATTLE = (int)LevelType.LT_BATTLE_VIEW;
	}
}
