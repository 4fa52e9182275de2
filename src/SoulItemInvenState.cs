/// <summary>
/// A soul item's state byte: a lock bit at 1 and a new mark at 2.
/// </summary>
public enum SoulItemInvenState : byte
{
	SIIS_NORMAL = 0,
	SIIS_LOCK = 1,
	SIIS_NEW = 2,
	SIIS_NEW_LOCK = 3
}
