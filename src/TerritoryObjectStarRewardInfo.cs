/*
 * Writes a reward number into each star row, where row i stands for i + 1 stars. Both methods
 * ignore a null record.
 */
using UnityEngine;

public class TerritoryObjectStarRewardInfo : MonoBehaviour {

    public GameObject[] _objectStarReward;

    /// <summary>
    /// Shows the possible looting count for each star level, as reported by TerritorialData.
    /// </summary>
    private void SetInfo(TerritoryInvenBasic _territoryInvenBasic) {
        if(_territoryInvenBasic == null) {
            return;
        }

        for(int i = 0, _maxLength = _objectStarReward.Length; i < _maxLength; i++) {
            _objectStarReward[i].SendMessage("SetText", TerritorialData.GetPossibleLootingCount(_territoryInvenBasic, (i + 1)).ToString());
        }
    }

    /// <summary>
    /// Shows the reward looting count times the object's rate for each star level, truncated toward
    /// zero. A count of 100 at rate 0.5 shows 50. An object with no basic leaves the rows
    /// unchanged.
    /// </summary>
    private void SetBattleRewardInfo(TerritoryInvenBasic _territoryInvenBasic) {
        if(_territoryInvenBasic == null) {
            return;
        }

        TerritorialObjectBasic _objectBasic = _territoryInvenBasic.GetObjectBasic();
        if(_objectBasic == null) {
            return;
        }

        for(int i = 0, _maxLength = _objectStarReward.Length; i < _maxLength; i++) {
            float _rewardRate   = _objectBasic.GetLootingRateByWinStar(i + 1);
            float _rewardCount  = _territoryInvenBasic.GetRewardLootingCount() * _rewardRate;

            _objectStarReward[i].SendMessage("SetText", ((int)_rewardCount).ToString());

        }
    }

}
