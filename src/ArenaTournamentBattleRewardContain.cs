/*
 * Shows the battle reward panel when this tab is selected and has its grid rebuild through
 * Initialize; unselecting only hides the panel.
 */
using UnityEngine;

public class ArenaTournamentBattleRewardContain : MonoBehaviour
{
    public GameObject _objectPanel = null;
    public GameObject _objectGrid = null;

    //---------------------------------------------------
    private void SelectWindow()
    {
        _objectPanel.SetActive(true);

        _objectGrid.SendMessage("Initialize");
    }

    //---------------------------------------------------
    private void UnSelectWindow()
    {
        _objectPanel.SetActive(false);
    }
}
