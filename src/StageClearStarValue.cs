/// <summary>
/// SCSV_STAR_NONE is 0 and the members count up from it.
/// </summary>
public enum StageClearStarValue
{
	SCSV_STAR_NONE,
	SCSV_STAR1,
	SCSV_STAR2,
	SCSV_STAR3
}
