/// <summary>
/// The character state byte that the inventory's lock and favourite taps send and store
/// (CharInventoryWindow.SetManagement), as its readers take it: CharInvenState and
/// INVENTORY_CHARSTATE (IsLock, IsFavorite) read lock 1, favourite 2 and both 3.
/// </summary>
public enum SpecialState
{
	NONE = 0,
	FAVORITE = 2,
	LOCK_FAVORITE = 3,
	LOCK = 1
}
