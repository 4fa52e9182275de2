/*
 * One row of the territorial reward table. For a tier entry it shows the duel tier icon, the
 * section name, the reward resource icon, and a minimum and a maximum reward. The minimum comes
 * from the tier's base reward and the maximum from sampling the object chosen by SetObjectIndex,
 * so SetObjectIndex must be called before SetInfo.
 */
using UnityEngine;

public class TerritorialRewardInfoItem : MonoBehaviour
{
    public GameObject _objectTierIcon;
    public GameObject _objectRewardSectionName;
    public GameObject _objectRewardIcon;
    public GameObject _objectMinReward;
    public GameObject _objectMaxReward;
    public GameObject _objectFocus;

    private int _objectIndex;
    #region - Public Function -
    void SetObjectIndex(int _objectIndex)
    {
        this._objectIndex = _objectIndex;
    }

    void SetInfo(TerritorialTierBasic _territorialTierBasic)
    {
        DuelBattleTierBasic duelBattleTierBasic = DuelModeData.GetTierBasicByIndex(_territorialTierBasic._tierIndex);
        // An unknown duel tier leaves the whole row unchanged.
        if (duelBattleTierBasic == null)
            return;

        _objectTierIcon.SendMessage("ChangeSpriteByPath", duelBattleTierBasic._tierIconPath);
        _objectRewardSectionName.SendMessage("SetText", _territorialTierBasic._rewardSectionName);

        // 일괄 보상 표시
        ResourcesBasic rewardResourcesBasic = ResourcesData.GetResourcesBasicByCode(TerritorialData.GetBasicList()._rewardResourceCode);
        if(rewardResourcesBasic != null)
        {
            _objectRewardIcon.SendMessage("ChangeSpriteByPath", rewardResourcesBasic._imageBigIcon);
        }
        int minReward = _territorialTierBasic._tierBasicReward;

        WeekBoostDataBasic weekBoostDataBasic = WeekBoostData.GetWeekBoostDataBasicBoostTypeByHappenDay(WeekBoostData.CrrentWeek, 1);
        // When a weekly boost with type 1 exists for the current week, both values are multiplied
        // by the territorial boost rate and the fraction is dropped; for example, 150 at rate 1.5
        // shows 225, and 101 at rate 1.5 shows 151.
        if(weekBoostDataBasic != null)
        {
            minReward = (int)(minReward * WeekBoostData.GetWeekBoostBasicList()._TerritorialBoostRate);
        }
        _objectMinReward.SendMessage("SetText", string.Format("{0}{1}", LocalTextData.GetLocalText(2629), minReward));

        TerritorialObjectBasic objectData = TerritorialData.GetObjectData(_objectIndex);
        // Without object data the maximum label keeps its old text, though the minimum has already
        // been updated.
        if (objectData == null)
            return;

        int maxReward = TerritorialData.GetRewardResourceSampling(objectData, _territorialTierBasic._tierIndex);

        if (weekBoostDataBasic != null)
        {
            maxReward = (int)(maxReward * WeekBoostData.GetWeekBoostBasicList()._TerritorialBoostRate);
        }
        _objectMaxReward.SendMessage("SetText", string.Format("{0}{1}", LocalTextData.GetLocalText(2630), maxReward));
    }


    void SetFocus(bool _isFocus)
    {
        _objectFocus.SetActive(_isFocus);
    }
    #endregion
}
