/// <summary>
/// A character's grow type, as GrowType: awakening possible, awakened, and the violet grade after
/// it.
/// </summary>
public enum E_CHAR_GROWTH_TYPE
{
	CGT_ABLE = (int)GrowType.GT_AWAKEN,
	CGT_COMPLETE = (int)GrowType.GT_AWAKEN_COMPLETE,
	CGT_VIOLET = (int)GrowType.GT_AWAKEN_COMPLETE + 1
}
