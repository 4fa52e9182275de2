/*
 * Opens the player info card window, for the own user or for a given user index. It activates the
 * window and sends SetPlayerInfoCardWindow with a PlayerInfoCardData carrying the event trigger
 * set by SetEventTrigger.
 */
using UnityEngine;

public class ShowGamePlayerInfoCard : MonoBehaviour
{
    #region MEMEBER
    public GameObject _objectPlayerInfoCardWindow;
    GameObject _objectEventTrigger;
    #endregion

    public ShowGamePlayerInfoCard()
    { }

    private void Awake()
    {      
        // A window assigned in the inspector is kept; only a missing one is looked up by name
        // through FindObjectManager.
        if (_objectPlayerInfoCardWindow == null && FindObjectManager.instance != null)
        {
            _objectPlayerInfoCardWindow = FindObjectManager.instance.GetObject("PlayerInfoCardWindow");
        }
    }

    public void OpenMyInfoCard()
    {
        _objectPlayerInfoCardWindow.SetActive(true);
        _objectPlayerInfoCardWindow.SendMessage("SetPlayerInfoCardWindow", new PlayerInfoCardData(UserDataManager.UserData.GetUserIndex(), 0, _objectEventTrigger));
    }

    void ShowPlayerInfoCard(uint _userIndex)
    {
        _objectPlayerInfoCardWindow.SetActive(true);
        _objectPlayerInfoCardWindow.SendMessage("SetPlayerInfoCardWindow", new PlayerInfoCardData(_userIndex, 0, _objectEventTrigger));
    }

    void ShowPlayerInfoCardByGuildWar(uint _userIndex)
    {
        _objectPlayerInfoCardWindow.SetActive(true);
        // Passes 2 as the second value, where the other two openers pass 0.
        _objectPlayerInfoCardWindow.SendMessage("SetPlayerInfoCardWindow", new PlayerInfoCardData(_userIndex, 2, _objectEventTrigger));
    }

    void SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger = _object;
    }

}
