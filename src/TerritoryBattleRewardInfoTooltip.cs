/*
 * Tooltip that lists the star rewards for the current territory battle. It registers with the
 * back-button manager while open, and its SetInfo passes the battle's inventory entry to the star
 * reward panel.
 */
using UnityEngine;

public class TerritoryBattleRewardInfoTooltip : MonoBehaviour
{
    public GameObject _objectStarRewardInfo = null;

    private void OnEnable()
    {
        BackButtonManager.OpenWindow(gameObject);
    }

    private void OnDisable()
    {
        BackButtonManager.CloseWindow(gameObject);
    }

    public void OnClickClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The back-button close message takes the same path as the close button.
    /// </summary>
    private void OnClose()
    {
        OnClickClose();
    }

    private void SetInfo()
    {
        _objectStarRewardInfo.SendMessage("SetBattleRewardInfo", BattlePlayManager.GetTerritoryInvenBasic());
    }
}
