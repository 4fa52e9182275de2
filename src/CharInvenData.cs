/// <summary>
/// Character inventory constants.
/// </summary>
public static class CharInvenData
{
	/// <summary>
	/// Sort numbers for SortInfoData, as CharSortType numbers.
	/// </summary>
	public static class SortType
	{
		public const int ST_LEVEL = (int)CharSortType.CIST_GROW_LEVELUP;
		public const int ST_MAX_SKILL = (int)CharSortType.CIST_GROW_SKILLUP;
	}
}
