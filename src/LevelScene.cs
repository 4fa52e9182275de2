/// <summary>
/// Scene levels as LevelType numbers them: the game is ready from the lobby on.
/// </summary>
public enum LevelScene
{
	LV_GAME_READY = (int)LevelType.LT_LOBBY
}
