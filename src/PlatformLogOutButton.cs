/*
 * A click only activates the log-out window.
 */
using UnityEngine;

public class PlatformLogOutButton : MonoBehaviour
{
    public GameObject _objectLogOutWindow;

    public void OnClickLogOut()
    {
        _objectLogOutWindow.SetActive(true);
    }
}
