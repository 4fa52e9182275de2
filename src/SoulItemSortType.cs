/// <summary>
/// NONE is 0 and the members count up from it.
/// </summary>
public enum SoulItemSortType
{
	NONE,
	SIST_STAR,
	SIST_INVEN_INDEX,
	SIST_LEVEL,
	SIST_SLOT1,
	SIST_SLOT2,
	SIST_SLOT3,
	SIST_LEVELUP,
	SIST_LEVELUP_TARGET
}
