/*
 * Shows, on the battle screen, how much a territorial expansion battle can loot. When enabled it
 * hides itself unless the current battle is a territorial expansion, or when the battle's
 * inventory entry or object data is missing. Otherwise it shows the reward count and the change
 * marker, then sorts the panel one frame later.
 */
using System.Collections;
using UnityEngine;

public class TerritoryBattleRewardInfo : MonoBehaviour
{
    public GameObject _objectRewardInfoTooltip = null;
    public GameObject _objectRewardInfo = null;
    public GameObject _objectRewardCount = null;
    public GameObject _objectChangeInfo = null;

    private GameObject _objectIcon = null;

    #region ProceeResuleCheck
    private void OnEnable()
    {
        // Checked on every enable, so the same panel can be reused in battles of other kinds.
        if (BattlePlayManager.IsTerritorialExpansion() == false)
            gameObject.SetActive(false);
        else
            SetInfo();
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }
    #endregion

    #region EventCall
    public void OnClickTooltip()
    {
        if (_objectRewardInfoTooltip != null)
        {
            _objectRewardInfoTooltip.SetActive(true);
            _objectRewardInfoTooltip.SendMessage("SetInfo");
        }
    }
    #endregion

    private void SetInfo()
    {
        TerritoryInvenBasic _basic = BattlePlayManager.GetTerritoryInvenBasic();

        if (_basic == null)
        {
            GameUtil.Log("_territoryInvenBasic is null");
            gameObject.SetActive(false);
            return;
        }

        TerritorialObjectBasic _objectBasic = _basic.GetObjectBasic();

        if (_objectBasic == null)
        {
            gameObject.SetActive(false);
            return;
        }

        float _rate = _objectBasic.GetLootingRateByWinStar(3);
        // Loot count times the rate for three stars, with the fraction cut off. 25 × 0.5 = 12.5 is
        // shown as "12".
        float _info = _basic.GetRewardLootingCount() * _rate;

        _objectRewardInfo.SetActive(true);
        _objectRewardCount.SendMessage("SetText", ((int)_info).ToString());
        _objectChangeInfo.SetActive(_basic.GetChangeLootingCount());

        StartCoroutine("DelayObjectSort");
    }

    private IEnumerator DelayObjectSort()
    {
        // Sort runs one frame after the panel is turned on and filled in.
        yield return null;
        _objectRewardInfo.SendMessage("Sort");
    }

    private void HideRewardInfo()
    {
        _objectRewardInfo.SetActive(false);
    }
}
