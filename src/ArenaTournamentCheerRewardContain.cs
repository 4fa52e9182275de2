/*
 * Shows the cheer reward panel when this tab is selected, rebuilding its grid and refreshing the
 * previous cheer reward info; unselecting only hides the panel.
 */
using UnityEngine;

public class ArenaTournamentCheerRewardContain : MonoBehaviour
{
    public GameObject _objectPanel = null;
    public GameObject _objectGrid = null;

    public GameObject _objectPrevCheerRewardInfo = null;

    //---------------------------------------------------
    private void SelectWindow()
    {
        _objectPanel.SetActive(true);

        _objectGrid.SendMessage("Initialize");
        _objectPrevCheerRewardInfo.SendMessage("SetInfo");
    }

    //---------------------------------------------------
    private void UnSelectWindow()
    {
        _objectPanel.SetActive(false);
    }
}
