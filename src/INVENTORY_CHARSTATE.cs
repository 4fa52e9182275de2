/// <summary>
/// A character's state byte: lock and favourite are the base states, and ICS_NEW is added to a base
/// state to mark it new.
/// </summary>
public static class INVENTORY_CHARSTATE
{
	public const byte ICS_LOCK = 1;
	public const byte ICS_FAVORITE = 2;
	public const byte ICS_LOCK_FAVORITE = 3;
	public const byte ICS_NEW = 4;
	public const byte ICS_LOCK_NEW = 5;
	public const byte ICS_FAVORITE_NEW = 6;
	public const byte ICS_LOCK_FAVORITE_NEW = 7;
}
