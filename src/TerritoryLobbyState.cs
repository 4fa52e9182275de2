/// <summary>
/// TLS_MY_TERRITORY is 0 and the members count up from it.
/// </summary>
public enum TerritoryLobbyState
{
	TLS_MY_TERRITORY,
	TLS_LOOTING
}
