/// <summary>
/// The territorial reward of one duel tier (_tierIndex is the duel tier's index).
/// </summary>
public class TerritorialTierBasic
{
	public int _tierIndex;
	public string _rewardSectionName;
	public int _tierBasicReward;
}
