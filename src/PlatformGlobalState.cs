/*
 * Shows which platform the user is signed in with. Awake hides all four objects, then shows the
 * matching icon plus the connected marker, or only the disconnected marker.
 */
using UnityEngine;

public class PlatformGlobalState : MonoBehaviour
{
    public GameObject _objectPlayGameIcon;

    public GameObject _objectGameCenterIcon;

    public GameObject _objectConnect;

    public GameObject _objectDisconnect;

    void Awake()
    {
        _objectConnect.SetActive(false);
        _objectDisconnect.SetActive(false);
        _objectPlayGameIcon.SetActive(false);
        _objectGameCenterIcon.SetActive(false);

        // Any stored type other than PLT_GAME_CENTER or PLT_PLAYGAME falls to default and shows
        // only the disconnected marker.
        switch ((PlatformLoginType)UserDataManager.UserData.GetPlatformLoginType())
        {
            case PlatformLoginType.PLT_GAME_CENTER:
                _objectGameCenterIcon.SetActive(true);
                _objectConnect.SetActive(true);
                break;
            case PlatformLoginType.PLT_PLAYGAME:
                _objectPlayGameIcon.SetActive(true);
                _objectConnect.SetActive(true);
                break;
            default:
                _objectDisconnect.SetActive(true);
                break;
        }
    }
}
