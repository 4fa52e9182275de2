/// <summary>
/// ATMDIWS_LOBBY is 0 and the members count up from it.
/// </summary>
public enum ArenaTournamentMatchDetailInfoWindowState
{
	ATMDIWS_LOBBY,
	ATMDIWS_READY
}
