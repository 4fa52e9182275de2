/// <summary>
/// A character's grow type, as GrowType: the limit class can awaken and the awaken class is
/// awakened.
/// </summary>
public enum CharClassType
{
	CHAR_CLASS_TYPE_NORMAL = 0,
	CHAR_CLASS_TYPE_SPECIAL = 1,
	CHAR_CLASS_TYPE_LIMIT = (int)GrowType.GT_AWAKEN,
	CHAR_CLASS_TYPE_AWAKEN = (int)GrowType.GT_AWAKEN_COMPLETE
}
