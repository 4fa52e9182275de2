/// <summary>
/// ArenaManager's week reward state: 0 while the reward can be taken, COMPLETE once it was taken.
/// </summary>
public enum EArenaWeekReward
{
	COMPLETE = 1
}
