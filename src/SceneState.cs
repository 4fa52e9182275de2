/// <summary>
/// Scene states; the lobby has two names.
/// </summary>
public enum SceneState
{
	STATE_LOBBY = 0,
	SS_LOBBY = STATE_LOBBY
}
