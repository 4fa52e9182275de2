/*
 * Tab content for a duel history list. On selection it activates the grid and passes its history
 * type to both the grid and the week odds widget. When the battle-history tab is disabled, it asks
 * the history manager of the current main mode to check its UI last-update index.
 */
using UnityEngine;

public class DuelHistoryContain : MonoBehaviour
{
    public GameObject _objectGrid = null;
    public DuelHistoryContaionType _type = DuelHistoryContaionType.DHCT_BATTLE;

    public GameObject _objectWeekOddsWidget = null;

    void SelectWindow()
    {
        _objectGrid.SetActive(true);
        _objectGrid.SendMessage("SelectHistroyType", _type);

        _objectWeekOddsWidget.SendMessage("SetWeekOddsWidget", _type);
    }

    void UnSelectWindow()
    {
    }

    void OnDisable()
    {
        if (_type == DuelHistoryContaionType.DHCT_BATTLE)
        {
            if (BattlePlayManager.IsDuelBattleMainMode() == true)
            {
                DuelHistoryManager.CheckUILastUpdateIndex();
            }
            else if (BattlePlayManager.IsNewStarDuelMainMode() == true)
            {
                NewStarDuelHistoryManager.CheckUILastUpdateIndex();
            }
        }
    }
}
