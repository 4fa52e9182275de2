using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Root of the TerritorialBasicList XML table: the territorial settings, the objects and the
/// rewards of each duel tier.
/// </summary>
public class TerritorialBasicList
{
	public int _openCampaignStageNum;
	public int _windowType;
	public int _rewardResourceCode;
	public int _territorialMovementCount;
	public int _refreshGold;
	public int _replayLimitHours;
	public int _immediatelyReturnPossibleTime;
	public int _immediatelyReturnRate;
	public int _tutorialTalkCode;
	public string _briefingNpcName;
	public string _briefingNpcTalk;
	public string _briefingNpcPrefab;

	[XmlElement(Type = typeof(TerritorialObjectBasic))]
	public List<TerritorialObjectBasic> _objectList = null;

	[XmlElement(Type = typeof(TerritorialTierBasic))]
	public List<TerritorialTierBasic> _tierList = null;

	public int GetRefreshGold()
	{
		return _refreshGold;
	}
}
