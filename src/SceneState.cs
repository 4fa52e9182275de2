/// <summary>
/// Scene states by build index (LevelType); the lobby has two names.
/// </summary>
public enum SceneState
{
	STATE_LOBBY = (int)LevelType.LT_LOBBY,
	SS_LOBBY = STATE_LOBBY
}
