/// <summary>
/// ET_BUFF_STATUS is the boost events' type, 3: the buff buttons count those of data type 1 as
/// EventDateManager.GetEventCountByEventType(3, 1) (LobbyRightButtonController, ResultWindow).
/// </summary>
public enum eEVENT_TYPE
{
	ET_BUFF_STATUS = 3
}
