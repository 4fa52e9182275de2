/// <summary>
/// Data types of the buff events (EventDataBasic._eventDataType).
/// </summary>
public enum EventTypeCodeData
{
	ET_EXPORE_POWER_BUFF = 1
}
