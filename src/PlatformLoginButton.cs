/*
 * Login button for one platform type: a guest login first shows a warning window holding the data,
 * an unsupported type shows a message, and any other type goes to
 * PlatformManager.OnClickLoginByType.
 */
using UnityEngine;

[System.Serializable]
public class PlatformLoginData
{
    /// <summary>
    /// Checked against PLT_GUEST and IsSupportPlatform on every click.
    /// </summary>
    public PlatformLoginType _type;
    public GameObject _object;
}

public class PlatformLoginButton : MonoBehaviour
{
    public PlatformLoginData _data;

    public GameObject _objectGuestWarningWindow;

    public void OnClickPlatfomrLoginButton()
    {
        if (_data._type == PlatformLoginType.PLT_GUEST)
        {
            _objectGuestWarningWindow.SetActive(true);
            _objectGuestWarningWindow.SendMessage("SetPlatformLoginData", _data);
        }
        else if (!PlatformManager.IsSupportPlatform(_data._type))
        {
            FindObjectManager.instance.SetMessageBox(new MessageBoxData("Platform Type Not support"));
        }
        else
        {
            PlatformManager.OnClickLoginByType(_data);
        }
    }

    /// <summary>
    /// Login failures are only logged.
    /// </summary>
    void LoginFail(string _msg)
    {
        GameUtil.Log(_msg);
    }
}
