/// <summary>
/// Tournament step numbers of the step table, 1 to 18; even steps are matching steps. The steps
/// between the named ones keep their numbers.
/// </summary>
public enum ArenaTournamentStep
{
	ATS_NONE = 0,
	ATS_STEP1_TOURNAMENT_WEEK_START = 1,
	ATS_START_GROUP = 2,
	ATS_64_ROUND_E = 5,
	ATS_FIRST_NOTICE = 6,
	ATS_16_00 = 8,
	ATS_16_ROUND_E = 9,
	ATS_8_00 = 10,
	ATS_STEP15_TOURNAMENT_HALL_OF_FAME = 15,
	ATS_STEP18_TOURNAMENT_WEEK_END = 18
}
