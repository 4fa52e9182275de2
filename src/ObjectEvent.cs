/// <summary>
/// Event type numbers of EventDateData.GetEventType by object.
/// </summary>
public static class ObjectEvent
{
	public static class TYPE
	{
		public const int DUNGEON = (int)EventDateType.EDT_DUNGEON;
	}
}
