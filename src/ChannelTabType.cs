/// <summary>
/// CTT_NORMAL is 0 and the members count up from it, but for the in-game alarm tab.
/// </summary>
public enum ChannelTabType
{
	CTT_NORMAL,
	CTT_GUILD,
	/// <summary>3, as LobbyButtonChannel opens it; ChannelManager.GetChatList gives any other tab (2) the alarm list.</summary>
	CTT_INGAME_ALARM = 3
}
