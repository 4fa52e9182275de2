/*
 * Runs the login screen's startup checks. Start hides the permission window and requests the game
 * version, and OnCompleteVersion then compares the server version with Application.version.
 * Depending on the result, it shows a maintenance box or an update warning, or goes straight on to
 * request the IP list. Once the IP list arrives, the platform layer is initialised and the network
 * status is polled every second. _msgType records which prompt is showing, so the shared OnMsgOk
 * and OnMsgX callbacks know how to follow up.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class LoginInterface : MonoBehaviour
{
    public GameObject _objectGuestWarningWindow;

    /// <summary>
    /// Shown with a major or revision warning type when the server reports a different version.
    /// </summary>
    public GameObject _objectAppVersionWarningWindow;

    /// <summary>
    /// Hidden at start; the fail and reject handlers show it in request or quit mode, and while it
    /// is active SetAppPermissionNoti does nothing.
    /// </summary>
    public GameObject _objectRequestPermissionWindow;

    /// <summary>
    /// This button, _objectGoogleLoginButton and _objectGuestLoginButton are activated by
    /// SetPlatformLoginButton, and only when AppLocaleData.IsGlobal is false.
    /// </summary>
    public GameObject _objectFaceBookLoginButton;

    public GameObject _objectGoogleLoginButton;

    public GameObject _objectGameCenterLoginButton;

    public GameObject _objectGuestLoginButton;

    /// <summary>
    /// Driven entirely by SendMessage: it receives this object as its event target and the name of
    /// the method to call when it closes.
    /// </summary>
    public GameObject _objectAppPermissionNotiWindow;

    /// <summary>
    /// Identifies the open prompt, so OnMsgOk and OnMsgX can choose the follow-up.
    /// </summary>
    enum MsgType
    {
        MT_NETWORK_ERROR = 0,
        MT_MAJOR_UPDATE,
        MT_REVISION_UPDATE,
        MT_MAINTENANCE,
        MT_LOGIN_EXCEPTION,
        MT_LOGIN_UNREGSTATUS,
        MT_LOGIN_UNREGSTATUS_EXCEPTION,
    }

    /// <summary>
    /// Starts as MT_REVISION_UPDATE, so an OK answer that arrives before any prompt sets this field
    /// follows the revision path.
    /// </summary>
    MsgType _msgType = MsgType.MT_REVISION_UPDATE;

    #region MonoBehaviour Func
    /// <summary>
    /// The version request goes out before the plugin manager is initialised, and the plugin call
    /// is skipped when the Instance check fails.
    /// </summary>
    void Start()
    {
        CheckGameVersion();

        if (BrowndustPluginManager.Instance)
        {
            BrowndustPluginManager.Instance.ApplicationInit();
        }
    }

    #endregion MonoBehaviour Func

    #region 앱 퍼미션 노티
    /// <summary>
    /// Goes straight to OnCompleteAndroidPermissionNoti if permission is already recorded;
    /// otherwise it shows the notice and calls that method when the notice closes.
    /// </summary>
    void AppPermissionNoti()
    {
        if (BrowndustPluginManager.Instance.IsAppPermission())
        {
            OnCompleteAndroidPermissionNoti();
        }
        else
        {
            SetAppPermissionNoti("OnCompleteAndroidPermissionNoti");
        }
    }

    /// <summary>
    /// _closeFuc is passed by name through SendMessage, so it must name a method on this object;
    /// nothing opens while the request-permission window is active.
    /// </summary>
    void SetAppPermissionNoti(string _closeFuc)
    {
        if (_objectRequestPermissionWindow.activeSelf == true)
            return;

        _objectAppPermissionNotiWindow.SetActive(true);
        _objectAppPermissionNotiWindow.SendMessage("SetEventTrigger", gameObject);
        _objectAppPermissionNotiWindow.SendMessage("SetPermissionNotiMessage");
        _objectAppPermissionNotiWindow.SendMessage("SetCloseFunc", _closeFuc);
    }

    /// <summary>
    /// Saves the permission version only if it was not yet recorded, then checks permissions on the
    /// next frame.
    /// </summary>
    void OnCompleteAndroidPermissionNoti()
    {
        if (BrowndustPluginManager.Instance.IsAppPermission() == false)
        {
            //새로 받음
            BrowndustPluginManager.Instance.SaveAndroidAppPermissionVer();
        }

        StartCoroutine("OnCompleteAndroidPermissionNotiProcess");
    }

    /// <summary>
    /// Defers OnCheckPermission by one frame.
    /// </summary>
    IEnumerator OnCompleteAndroidPermissionNotiProcess()
    {
        yield return null;

        BrowndustPluginManager.Instance.OnCheckPermission();
    }

    #endregion 앱 퍼미션 노티

    #region Check Version
    /// <summary>
    /// Hides the permission window, then requests the version with this object as the request's
    /// target.
    /// </summary>
    void CheckGameVersion()
    {
        _objectRequestPermissionWindow.SetActive(false);
        WebServerModule.instance.Request(new SelectVersionRequest(gameObject, null));
    }

    /// <summary>
    /// Both fail and reject show the notice first; only when the notice closes does the permission
    /// window open, in request mode for a fail and in quit mode for a reject.
    /// </summary>
    void OnRequestFailPermission()
    {
        SetAppPermissionNoti("OnRequestFailPermissionWindow");
    }

    void OnRequestFailPermissionWindow()
    {
        _objectRequestPermissionWindow.SetActive(true);
        _objectRequestPermissionWindow.SendMessage("SetRequestWindow");
    }

    void OnRequestRejectPermission()
    {
        SetAppPermissionNoti("OnRequestRejectPermissionWindow");
    }

    void OnRequestRejectPermissionWindow()
    {
        _objectRequestPermissionWindow.SetActive(true);
        _objectRequestPermissionWindow.SendMessage("SetApplicationQuitWindow");
    }

    /// <summary>
    /// Full maintenance takes priority: it shows the announcement in the current language and
    /// returns without requesting the IP list, and answering OK then quits.
    /// </summary>
    void OnCompleteVersion()
    {
        if (MaintenanceManager.Element == MaintenanceElement.ME_ALL_MAINTENANCE)
        {
            _msgType = MsgType.MT_MAINTENANCE;

            if (FindObjectManager.instance != null)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(MaintenanceManager.GetAnnounce((int)GameSettingManager.GameSettingData.GetLanguegeType()), gameObject, MsgBoxType.MSG_SHADOW_OK, 0.0f,
                    MsgCommandType.MCT_OK, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            return;
        }

        // Only with no maintenance and a differing version string are versions compared part by
        // part: a different first or second part means a major update, a larger third part means a
        // revision update, and anything else continues. For example, with local 1.2.3, server
        // 1.2.5 gives a revision update, 1.3.0 gives a major update and 1.2.1 continues. Both
        // strings need three dot-separated parts, and the third part must parse as an integer.
        if (MaintenanceManager.Element == MaintenanceElement.ME_NONE &&
            MaintenanceManager.ServerVersion != Application.version)
        {
            string[] _strLocalVersion = Application.version.Split('.');
            string[] _strServerVersion = MaintenanceManager.ServerVersion.Split('.');

            if (_strServerVersion[0] != _strLocalVersion[0] ||
                _strServerVersion[1] != _strLocalVersion[1])
            {
                _msgType = MsgType.MT_MAJOR_UPDATE;
                _objectAppVersionWarningWindow.SetActive(true);
                _objectAppVersionWarningWindow.SendMessage("SetWarningType", AppVersionWarningType.AVWT_MAJOR_UPDATE);
            }
            else if (int.Parse(_strServerVersion[2]) > int.Parse(_strLocalVersion[2]))
            {
                _msgType = MsgType.MT_REVISION_UPDATE;
                _objectAppVersionWarningWindow.SetActive(true);
                _objectAppVersionWarningWindow.SendMessage("SetWarningType", AppVersionWarningType.AVWT_REVISION_UPDATE);
            }
            else
            {
                IpListRequest();
            }
        }
        else
        {
            IpListRequest();
        }
    }

    /// <summary>
    /// Reached when no update is needed, when a revision warning is dismissed, or on OK for a
    /// prompt type with no other handling.
    /// </summary>
    void IpListRequest()
    {
        WebServerModule.instance.Request(new SelectIpListRequest(OnCompleteIpListRequest));
    }

    /// <summary>
    /// The platform layer is initialised before network polling starts.
    /// </summary>
    void OnCompleteIpListRequest()
    {
        PlatformManager.InitPlatform();

        StartCoroutine("CheckNetworkStatus");
    }

    /// <summary>
    /// Waits three seconds, then checks once a second; a status of 0 is only logged, and any
    /// exception ends the polling.
    /// </summary>
    IEnumerator CheckNetworkStatus()
    {
        yield return new WaitForSeconds(3.0f);

        while (true)
        {
            try
            {
                int _networkStatus = PlatformManager.CheckNetworkStatus();
                if (_networkStatus == 0)
                {
                    GameUtil.Log(" CheckNetworkStatus : Not Network");
                }
            }
            catch (System.Exception e)
            {
                GameUtil.Log(" Try Catch CheckNetworkStatus null " + e.ToString());
                break;
            }

            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// The global branch leaves the buttons as they are.
    /// </summary>
    void SetPlatformLoginButton()
    {
        if (AppLocaleData.IsGlobal())
        {
        }
        else
        {
            _objectFaceBookLoginButton.SetActive(true);
            _objectGoogleLoginButton.SetActive(true);
            _objectGuestLoginButton.SetActive(true);
        }
    }

    /// <summary>
    /// Shows a quit box: result code "106" gets local text 165, and any other code shows the raw
    /// message.
    /// </summary>
    void GlobalLoginException(PlatformLoginFailData _data)
    {
        if (FindObjectManager.instance != null)
        {
            _msgType = MsgType.MT_LOGIN_EXCEPTION;
            if (_data._result_code == "106")
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(AppPatchTextData.GetLocalText(165), gameObject, MsgBoxType.MSG_QUIT));
            }
            else
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData("LoginByGamePlayIdGuestCache : " + _data._result_msg, gameObject, MsgBoxType.MSG_QUIT));
            }
        }
    }

    /// <summary>
    /// Yes/no prompt routed through MT_LOGIN_UNREGSTATUS: OK calls
    /// PlatformManager.UpdateLeaveStatusCancel and X quits.
    /// </summary>
    void UserUnregStatusCancel()
    {
        if (FindObjectManager.instance != null)
        {
            _msgType = MsgType.MT_LOGIN_UNREGSTATUS;
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(AppPatchTextData.GetLocalText(28), gameObject, MsgBoxType.MSG_YESNO, 0.0f,
                MsgCommandType.MCT_X, AppPatchTextData.GetLocalText(29), AppPatchTextData.GetLocalText(33), "GUI1*textbar_char1"));//탈퇴보류상태 해지
        }
    }

    void UnregStatusCancelException(string msg)
    {
        if (FindObjectManager.instance != null)
        {
            _msgType = MsgType.MT_LOGIN_UNREGSTATUS_EXCEPTION;
            FindObjectManager.instance.SetMessageBox(new MessageBoxData("OnRequestPPServerApiLeaveCancel : " + msg, gameObject, MsgBoxType.MSG_QUIT));
        }
    }

    #endregion Check Version

    /// <summary>
    /// On an update prompt, OK opens the download URL when one is set; without a URL, a major
    /// update quits and a revision update continues to the IP list.
    /// </summary>
    void OnMsgOk()
    {
        if (_msgType == MsgType.MT_NETWORK_ERROR)
        {
            LoadingManager.LoadLevelDirect(1, string.Empty);
        }
        else if (_msgType == MsgType.MT_MAJOR_UPDATE)
        {
            if (string.IsNullOrEmpty(MaintenanceManager.DownloadURL) == false)
                Application.OpenURL(MaintenanceManager.DownloadURL);
            else
                ApplicationQuit();
        }
        else if (_msgType == MsgType.MT_REVISION_UPDATE)
        {
            if (string.IsNullOrEmpty(MaintenanceManager.DownloadURL) == false)
                Application.OpenURL(MaintenanceManager.DownloadURL);
            else
                IpListRequest();
        }
        else if (_msgType == MsgType.MT_MAINTENANCE)
        {
            ApplicationQuit();
        }
        else if (_msgType == MsgType.MT_LOGIN_EXCEPTION ||
                _msgType == MsgType.MT_LOGIN_UNREGSTATUS_EXCEPTION)
        {
            ApplicationQuit();
        }
        else if (_msgType == MsgType.MT_LOGIN_UNREGSTATUS)
        {
            PlatformManager.UpdateLeaveStatusCancel();
        }
        else
        {
            IpListRequest();
        }
    }

    /// <summary>
    /// X quits on a major update, skips a revision update by continuing login and hiding the
    /// warning, and quits on the unregister prompt; other prompt types are ignored.
    /// </summary>
    void OnMsgX()
    {
        if (_msgType == MsgType.MT_MAJOR_UPDATE)
        {
            ApplicationQuit();
        }

        if (_msgType == MsgType.MT_REVISION_UPDATE)
        {
            IpListRequest();
            _objectAppVersionWarningWindow.SetActive(false);
        }
        else if (_msgType == MsgType.MT_LOGIN_UNREGSTATUS)
        {
            ApplicationQuit();
        }
    }

    void ApplicationQuit()
    {
        Application.Quit();
    }
}
