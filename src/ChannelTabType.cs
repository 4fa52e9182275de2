/// <summary>
/// CTT_NORMAL is 0 and the members count up from it.
/// </summary>
public enum ChannelTabType
{
	CTT_NORMAL,
	CTT_GUILD,
	CTT_INGAME_ALARM
}
