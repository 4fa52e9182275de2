/*
 * Shows the season reward grid when the window is selected, and hides it when the window is
 * unselected or disabled. The disable path skips hiding while the application is quitting or while
 * LoadingManager.IsNotChangeLevel() is true.
 */
using UnityEngine;

/*******************************************************************************
 * 
 * @file	SmallGuildBattleSeasonRewardContain.cs
 * @brief	시즌의 보상 아이콘을 관리하는 클래스.
 *******************************************************************************/
public class SmallGuildBattleSeasonRewardContain : MonoBehaviour
{
    public GameObject _objectGrid;

    private bool _applicationQuit = false;

    #region MonoBehaviour

    /// <summary>
    /// Unity calls this before objects are disabled on quit, so OnDisable can leave the grid alone.
    /// </summary>
    private void OnApplicationQuit()
    {
        _applicationQuit = true;
    }

    private void OnDisable()
    {
        if(_applicationQuit )
        {
            return;
        }

       if(LoadingManager.IsNotChangeLevel())
        {
            return;
        }

        UnSelectWindow();
    }

    private void SelectWindow()
    {
        _objectGrid.SetActive( true );
    }

    private void UnSelectWindow()
    {
        _objectGrid.SetActive( false );
    }

    #endregion MonoBehaviour
}
