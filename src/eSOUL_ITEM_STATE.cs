/// <summary>
/// A soul item's state byte, as SoulItemInvenState: a lock bit at 1 and a new mark at 2.
/// </summary>
public enum eSOUL_ITEM_STATE : byte
{
	WATCH = 0,
	WATCH_LOCK = 1,
	NEW = 2,
	NEW_LOCK = 3
}
