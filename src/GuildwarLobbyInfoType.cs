/// <summary>
/// Server result codes: GLIT_OK is 0 and the errors count from 1, in the order the request handles
/// them.
/// </summary>
public enum GuildwarLobbyInfoType
{
	GLIT_OK = 0,
	GLIT_NOT_FIND_GUILD = 1
}
