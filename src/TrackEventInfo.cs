/// <summary>
/// One tracked milestone: the event name sent for it and the value that reaches it (a stage, a
/// visit count, a payment total, ...), for one TrackingEventType number.
/// </summary>
public class TrackEventInfo
{
	public int _type;
	public string _trackEventNameString;
	public float _magicValue;
}
