/// <summary>
/// ATWRWMT_LOBBY_MOVE_REQUEST_FAILED is 0 and the members count up from it.
/// </summary>
public enum ArenaTournamentWaitingRoomWindowMsgType
{
	ATWRWMT_LOBBY_MOVE_REQUEST_FAILED,
	ATWRWMT_TOURNAMENT_LOBBY_MOVE,
	ATWRWMT_LOBBY_MOVE
}
