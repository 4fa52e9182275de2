/*
 * Switches which lobby buttons are visible. The player's own territory shows the left button group
 * and its own button; looting shows only the looting button.
 */
using UnityEngine;

public class TerritoryLobbyObjectController : MonoBehaviour
{
	public GameObject _objectMyTerritoryButton = null;
    public GameObject _objectLootingTerritoryButton = null;
    public GameObject _objectLeftButtonGroup = null;

    private void SetObject(TerritoryLobbyState _state)
    {
        // Any other lobby state leaves all three objects as they are.
        if (_state == TerritoryLobbyState.TLS_MY_TERRITORY)
        {
            _objectLeftButtonGroup.SetActive(true);
            _objectMyTerritoryButton.SetActive(true);
            _objectLootingTerritoryButton.SetActive(false);
        }
        else if (_state == TerritoryLobbyState.TLS_LOOTING)
        {
            _objectLeftButtonGroup.SetActive(false);
            _objectMyTerritoryButton.SetActive(false);
            _objectLootingTerritoryButton.SetActive(true);
        }
    }
}
