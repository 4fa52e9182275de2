/// <summary>
/// A mission's term, as MissionTerm: DAY 0, ACHIEVEMENT 1, MTT_CHAR_EVENT 3, WEEK 4; the later
/// terms follow MissionTerm's MT_MAX.
/// </summary>
public enum MissionTermType
{
	DAY = 0,
	ACHIEVEMENT = 1,
	MTT_CHAR_EVENT = 3,
	WEEK = 4,
	MTT_SPEC = 6,
	NEWSTAR_DUEL_RATE_BOSSBATTLE_EVENT = 7,
	WEEK_BOOST = 8
}
