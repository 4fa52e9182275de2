/// <summary>
/// GT_UPGRADE is 0 and the members count up from it.
/// </summary>
public enum SortTypeTable
{
	GT_UPGRADE,
	GT_LEVELUP
}
