/*
 * Shows the member point rank grid on select and hides it on unselect or disable. Disable does not
 * hide it when the application is quitting or while LoadingManager.IsNotChangeLevel() is true.
 */
using UnityEngine;

public class SmallGuildMemberPointRankContain : MonoBehaviour 
{
    public GameObject _objectGrid;
    private bool _applicationQuit = false;

    #region MonoBehaviour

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
    #endregion MonoBehaviour

    private void SelectWindow()
    {
        _objectGrid.SetActive( true );
    }

    private void UnSelectWindow()
    {
        _objectGrid.SetActive( false );
    }
}
