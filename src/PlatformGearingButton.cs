/*
 * Links the current account to an SNS platform from a settings window. The button checks that the
 * platform is supported and hands its data to PlatformManager, and the remaining methods are
 * callbacks for failure, an already-linked account and a completed registration.
 * PlatformGearingData extends the login data with a member id and account info.
 */
using UnityEngine;

[System.Serializable]
public class PlatformGearingData : PlatformLoginData
{
    public GameObject _objectGearingWindow;

    /// <summary>
    /// Starts empty and is set by AlreadyAccount before OwnerOtherDataRequest is sent.
    /// </summary>
    private string _snsMemberId = string.Empty;
    private string _alreadyAccountInfo = string.Empty;

    public void SetMemberID(string _id)
    {
        _snsMemberId = _id;
    }

    public void SetAlreadyAccountInfo(string _info)
    {
        _alreadyAccountInfo = _info;
    }

    public string GetMemberID()
    {
        return _snsMemberId;
    }

    public string GetAlreadyAccountInfo()
    {
        return _alreadyAccountInfo;
    }
}

public class PlatformGearingButton : MonoBehaviour
{
    public PlatformGearingData _data;

    public GameObject _objectParentWindow;

    /// <summary>
    /// An unsupported type gets a message box and stops; otherwise PlatformManager takes over.
    /// </summary>
    public void OnClickPlatfomrGearingButton()
    {
        if (!PlatformManager.IsSupportPlatform(_data._type))
        {
            FindObjectManager.instance.SetMessageBox(new MessageBoxData("Not Support API By Pmang"));
            return;
        }

        PlatformManager.PlatformGearingBySNS(_data);
    }

    void LoginFail(string _msg)
    {
        GameUtil.Log(_msg);
    }

    void GearingFail()
    {
        // The message appears only when GameUtil.IsBuildDevelop is true; otherwise the failure is
        // silent.
        if (GameUtil.IsBuildDevelop())
        {
            if (FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData("[Dev Msg] GearingFail UnKnownType : " + _data._type.ToString()));
            }
        }
    }

    /// <summary>
    /// Stores the previous member id in _data so that the request receives the data with that id
    /// set.
    /// </summary>
    void AlreadyAccount(string _prevSnsMemberId)
    {
        _data.SetMemberID(_prevSnsMemberId);

        WebServerModule.instance.Request(new OwnerOtherDataRequest(_data, OnOwnerOtherDataRequestException));
    }

    /// <summary>
    /// If that request fails, falls back to PlatformManager.OnLoginByMemberChoice with this object
    /// and true.
    /// </summary>
    void OnOwnerOtherDataRequestException()
    {
        GameUtil.Log("OnOwnerOtherDataRequestException DB Reset?");
        PlatformManager.OnLoginByMemberChoice(gameObject, true);
    }

    void OnRequestPlatformLogin()
    {
        WebServerModule.instance.Request(new PlatformLoginRequest(gameObject, OnCompleteDataBaseByRegister));
    }

    /// <summary>
    /// Shows local text 1316, then asks the parent window to refresh its settings contents.
    /// </summary>
    void OnCompleteDataBaseByRegister()
    {
        if (FindObjectManager.instance)
        {
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1316), null, MsgBoxType.MSG_BASE));
        }

        if (_objectParentWindow != null && _objectParentWindow != null)
        {
            _objectParentWindow.SendMessage("UpdateSettingContain");
        }
    }
}
