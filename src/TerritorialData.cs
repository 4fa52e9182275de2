using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Territorial table access and the reward arithmetic. A full occupation gives the tier's basic
/// reward times the object's rate; a running one gives the share of the time passed, less what was
/// looted; a looter takes the star rate of what is there.
/// </summary>
public static class TerritorialData
{
	private static TerritorialBasicList _territorialBasicList = null;

	public static void ReGameInit()
	{
		_territorialBasicList = null;
	}

	private static void LoadXML()
	{
		if (_territorialBasicList == null)
			_territorialBasicList = XmlManager.LoadXML("TerritorialBasicList", typeof(TerritorialBasicList)) as TerritorialBasicList;
	}

	public static TerritorialBasicList GetBasicList()
	{
		LoadXML();
		return _territorialBasicList;
	}

	public static List<TerritorialObjectBasic> GetObjectList()
	{
		LoadXML();
		return _territorialBasicList._objectList;
	}

	public static TerritorialObjectBasic GetObjectData(int _index)
	{
		LoadXML();
		return _territorialBasicList._objectList.Find(x => x._index == _index);
	}

	public static int GetOpenCampaignStageNum()
	{
		LoadXML();
		return _territorialBasicList._openCampaignStageNum;
	}

	public static int GetImmediatelyReturnPossibleTime()
	{
		LoadXML();
		return _territorialBasicList._immediatelyReturnPossibleTime;
	}

	public static int GetImmediatelyReturnRate()
	{
		LoadXML();
		return _territorialBasicList._immediatelyReturnRate;
	}

	public static int GetReplayLimitTime()
	{
		LoadXML();
		return _territorialBasicList._replayLimitHours;
	}

	/// <summary>
	/// The row of the duel tier in the tier list, or -1.
	/// </summary>
	public static int GetArrayIndexByCurrentTier(int _tierIndex)
	{
		LoadXML();
		return _territorialBasicList._tierList.FindIndex(x => x._tierIndex == _tierIndex);
	}

	public static TerritorialTierBasic GetTierBasicByArrayIndex(int _arrayIndex)
	{
		LoadXML();
		if (_arrayIndex < 0 || _arrayIndex >= _territorialBasicList._tierList.Count)
			return null;

		return _territorialBasicList._tierList[_arrayIndex];
	}

	/// <summary>
	/// The reward of a full occupation of the object by a player of the duel tier.
	/// </summary>
	public static int GetRewardResourceSampling(TerritorialObjectBasic _objectBasic, int _tierIndex)
	{
		LoadXML();
		TerritorialTierBasic _tierBasic = _territorialBasicList._tierList.Find(x => x._tierIndex == _tierIndex);
		if (_objectBasic == null || _tierBasic == null)
			return 0;

		return _tierBasic._tierBasicReward * _objectBasic._rewardRate / 100;
	}

	/// <summary>
	/// The reward of an occupation: whole (_isFull) or for the time passed, with the owner's boost
	/// unless it is the looter's view, less what was looted. It can be below 0.
	/// </summary>
	public static int GetRewardResourceSampling(TerritoryInvenBasic _invenBasic, bool _isLooting, bool _isFull = false)
	{
		TerritorialObjectBasic _objectBasic = _invenBasic.GetObjectBasic();
		DuelBattleTierBasic _duelTierBasic = DuelModeData.GetTierBasic(_invenBasic.WeekRank, _invenBasic.WeekRating);
		if (_objectBasic == null || _duelTierBasic == null)
			return 0;

		float _reward = GetRewardResourceSampling(_objectBasic, _duelTierBasic._index);
		if (_isFull == false && _objectBasic._successSeconds > 0)
			_reward = _reward * (_objectBasic._successSeconds - _invenBasic.GetCompleteSeconds()) / _objectBasic._successSeconds;

		if (_isLooting == false && _invenBasic.GetBoostFlag())
			_reward = _reward * WeekBoostData.GetWeekBoostBasicList()._TerritorialBoostRate;

		return (int)_reward - _invenBasic.GetLootCount();
	}

	/// <summary>
	/// What a looter who wins with the stars takes from the occupation.
	/// </summary>
	public static int GetPossibleLootingCount(TerritoryInvenBasic _invenBasic, int _winStar)
	{
		TerritorialObjectBasic _objectBasic = _invenBasic.GetObjectBasic();
		if (_objectBasic == null)
			return 0;

		int _reward = Mathf.Max(0, GetRewardResourceSampling(_invenBasic, true));
		return (int)(_reward * _objectBasic.GetLootingRateByWinStar(_winStar));
	}

	/// <summary>
	/// The experience for the time passed, with _completeSeconds still to go.
	/// </summary>
	public static int GetRewardExpSampling(TerritorialObjectBasic _objectBasic, int _completeSeconds)
	{
		if (_objectBasic == null || _objectBasic._successSeconds <= 0)
			return 0;

		return (int)((long)_objectBasic._rewardExp * (_objectBasic._successSeconds - _completeSeconds) / _objectBasic._successSeconds);
	}
}
