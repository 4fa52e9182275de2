/// <summary>
/// EVENT_MAGIC is 0 and the members count up from it.
/// </summary>
public enum EventGroupType
{
	EVENT_MAGIC
}
