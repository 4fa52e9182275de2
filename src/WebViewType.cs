/// <summary>
/// Web view kinds; WVT_MAX equals three, the count of the members before it.
/// </summary>
public enum WebViewType
{
	WVT_NORMAL,
	WVT_LOBBY_BUTTON,
	WVT_EVENT_POPUP,
	WVT_MAX
}
