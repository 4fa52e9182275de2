/// <summary>
/// Sub value of a web-event mission; 0 matches any.
/// </summary>
public enum MissionSubType
{
	MST_SUB = 0
}
