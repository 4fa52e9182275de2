/// <summary>
/// The arena's friendly-match list window; its tabs are selected by TabIndex (the first the one the arena opens it on).
/// </summary>
public static class FriendlyMatchListWindow
{
	public enum TabIndex
	{
		REQUEST = 0,
	}
}
