/// <summary>
/// A character's grow type: 0 is a character that is not awakened.
/// </summary>
public enum GrowStatus
{
	NORMAL = 0,
	AWAKEN_COMPLETE = (int)GrowType.GT_AWAKEN_COMPLETE
}
