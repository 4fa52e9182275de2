/*
 * When disabled outside application quit and outside the case LoadingManager.IsNotChangeLevel()
 * reports, it hides the grid and, if the guild war GUI is active, asks it to update its state.
 */
using UnityEngine;

public class GuildWarsBattleLogWindow : MonoBehaviour
{
    public GameObject _objectGuildWarsGui;
    public GameObject _objectGrid;

    bool _applicationQuit = false;

    void OnApplicationQuit()
    {
        _applicationQuit = true;
    }

    void OnDisable()
    {
        if (_applicationQuit)
        {
            return;
        }

        if (LoadingManager.IsNotChangeLevel())
        {
            return;
        }

        _objectGrid.SetActive(false);

        if (_objectGuildWarsGui != null && _objectGuildWarsGui.activeInHierarchy)
        {
            _objectGuildWarsGui.SendMessage("UpdateGuildwarState");
        }
    }
}
