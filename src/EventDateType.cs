/// <summary>
/// Kinds 1 to 6; EDATE_COMBINATION aliases EDT_COMBINATION at 1.
/// </summary>
public enum EventDateType
{
    EDT_COMBINATION = 1,
    EDT_DUNGEON,
    EDT_GAME_EVENT,
    EDT_PACKAGE,
    EDT_WEB_EVENT,
    EDT_CHAR_SWAP,
    EDATE_COMBINATION = EDT_COMBINATION
}
