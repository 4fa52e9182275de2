/// <summary>
/// Scene levels as LevelType numbers them.
/// </summary>
public enum eLevelState
{
	INTRO = (int)LevelType.LT_LOGO,
	LOBBY = (int)LevelType.LT_LOBBY,
	BATTLEPLAY = (int)LevelType.LT_BATTLE_VIEW
}
