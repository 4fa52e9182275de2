/// <summary>
/// The cheer of a group's player is 1 and the champion vote 2, as ArenaTournamentManager's AddCheerInfo and
/// RemoveCheerInfo read the type.
/// </summary>
public enum ArenaTournamentCheerType
{
	ATCT_CHEER = 1,
	ATCT_CHAMPION = 2
}
