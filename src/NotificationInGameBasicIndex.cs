/// <summary>
/// NTFIGBI_WORLDBOSS is 0 and the members count up from it.
/// </summary>
public enum NotificationInGameBasicIndex
{
	NTFIGBI_WORLDBOSS
}
