/*
 * When its tab is selected, activates the reward grid and asks it for battle rewards; deselecting
 * does nothing.
 */
using UnityEngine;

public class DuelBattleRewardContain : MonoBehaviour
{
    public GameObject _objectGrid = null;

    void SelectWindow()
    {
        _objectGrid.SetActive(true);
        _objectGrid.SendMessage("SetDuelRewardGridInfoType", DuelRewardGridInfoType.DRGIT_BATTLE);
    }

    void UnSelectWindow()
    {
    }
}
