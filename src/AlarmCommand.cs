/// <summary>
/// Alarm types sent by ChannelManager.SendAlarm with an element; 0 is a plain alarm.
/// </summary>
public static class AlarmCommand
{
	public const int EQUIPMENT_GRADE = 1;
}
