/// <summary>
/// Event type numbers of the server's event dates, as EventDateData.GetEventType gives them.
/// </summary>
public class EventDateBasic
{
	/// <summary>
	/// 2 is the event dungeon and 3 the buff event (see EventDateManager); a rune stage play event
	/// is taken as the next number.
	/// </summary>
	public enum EventType
	{
		TYPE_PLAY_STAGE_RUNE = 4
	}
}
