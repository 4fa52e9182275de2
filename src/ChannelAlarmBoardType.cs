/// <summary>
/// CAB_GROWTH is 0 and the members count up from it.
/// </summary>
public enum ChannelAlarmBoardType
{
	CAB_GROWTH
}
