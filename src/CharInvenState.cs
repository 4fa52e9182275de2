/// <summary>
/// A character's state byte, as INVENTORY_CHARSTATE: lock and favourite are the base states and
/// CIS_NEW is added to mark one new.
/// </summary>
public enum CharInvenState : byte
{
	CIS_NORMAL = 0,
	CIS_LOCK = 1,
	CIS_FAVORITE = 2,
	CIS_LOCK_FAVORITE = 3,
	CIS_NEW = 4,
	CIS_NEW_LOCK = 5,
	CIS_NEW_FAVORITE = 6,
	CIS_NEW_LOCK_FAVORITE = 7
}
