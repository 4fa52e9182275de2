/// <summary>
/// ATWMT_LOBBY_MOVE is 0 and the members count up from it.
/// </summary>
public enum ArenaTournamentWindowMsgType
{
	ATWMT_LOBBY_MOVE,
	ATWMT_SHOW_ADVANCE
}
