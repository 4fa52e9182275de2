/// <summary>
/// A soul item's state byte, as SoulItemInvenState: a new mark at 1 and a lock bit at 2. The first commit stores 2 for a
/// lock (SoulItemInvenRequest, SoulItemViewerSmallMenu.OnClickLock), skips states 2 and 3 as locked materials
/// (SoulItemGrowInventory) and keeps the lock when an item is marked new by 1 (SoulItemInvenBasic.SetState).
/// </summary>
public enum eSOUL_ITEM_STATE : byte
{
	WATCH = 0,
	NEW = 1,
	WATCH_LOCK = 2,
	NEW_LOCK = 3
}
