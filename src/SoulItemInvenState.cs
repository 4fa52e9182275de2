/// <summary>
/// A soul item's state byte, as eSOUL_ITEM_STATE: a new mark at 1 and a lock bit at 2.
/// </summary>
public enum SoulItemInvenState : byte
{
	SIIS_NORMAL = 0,
	SIIS_NEW = 1,
	SIIS_LOCK = 2,
	SIIS_NEW_LOCK = 3
}
