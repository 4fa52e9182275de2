/// <summary>
/// Values are MissionSuccessCondition numbers: a mission's success condition is matched against
/// them.
/// </summary>
public enum MissionEventType
{
	MET_GROWUP_CHARACTER = 6,
	MET_CHARACTER_SALE = 25,
	MET_ACCOUNT_PLAY_DAY = 48,
	MET_SYNTHESIS_CHARACTER_STAR = 72,
	MET_GROW_UP_RUNE = 77,
	MET_GROW_UP_RUNE_COUNT = 80
}
