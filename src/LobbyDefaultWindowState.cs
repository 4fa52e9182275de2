/// <summary>
/// Default lobby windows: the plain lobby opens no window.
/// </summary>
public static class LobbyDefaultWindowState
{
	public const LobbyWindowType NORMAL_LOBBY = LobbyWindowType.LWT_NONE;
}
