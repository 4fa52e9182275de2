/// <summary>
/// TABLE_EQUIPMENT is 0 and the members count up from it.
/// </summary>
public enum TableType
{
	TABLE_EQUIPMENT,
	TABLE_SOULITEM
}
