/*
 * Shows another guild's details in a modal and lets a player with no guild ask to join it.
 * SetGuildInfoData stores the ShowGuildInfoData, then fills the base-info view, the member grid
 * and the register/countdown area, all through SendMessage. OnClickRegister and OnMsgOk
 * dereference the stored data without a null check, so it must be set first. Confirming sends a
 * GuildRegisterRequest whose first argument is 0 for free-admission guilds and 1 otherwise.
 * RegisterFreeResult and RegisterRequetResult then refresh the display.
 */
using UnityEngine;

public class GuildInfoModal : MonoBehaviour
{
    public GameObject _objectGuildWindow;
    public GameObject _objectGrid;
    public GameObject _objectGuildBaseInfoView;
    public GameObject _objectRegistButton;
    public GameObject _objectRemainingText;
    public GameObject _objectMemberCount;

    private ShowGuildInfoData _showGuildInfoData = null;

    // Guild Board Window
    private GameObject _objectGuildBoardWindow = null;

	// Use this for initialization
	void Awake () {

        // Looks the board window up once by name; if FindObjectManager is absent at Awake, it
        // stays null and is never hidden.
        if (_objectGuildBoardWindow == null && FindObjectManager.instance)
        {
            _objectGuildBoardWindow = FindObjectManager.instance.GetObject("GuildBoardWindow");
        }
	}

    private void SetGuildInfoData(ShowGuildInfoData _data)
    {
        // Hides the board window so it doesn't stay shown while this modal displays guild data.
        if(_objectGuildBoardWindow != null && _objectGuildBoardWindow.activeInHierarchy == true)
        {
            _objectGuildBoardWindow.SetActive(false);
        }

        // Must be stored before the Set calls, since each of them reads it.
        _showGuildInfoData = _data;

        SetGuildInfoModal();

        SetMemberList();

        SetButton();
    }

    void OnDisable()
    {
        // SetMemberList turns the grid back on for each new guild.
        _objectGrid.SetActive (false);
    }

    private void SetGuildInfoModal()
    {
        _objectGuildBaseInfoView.SendMessage("SetGuildBaseInfo", _showGuildInfoData._homeBasic);
        _objectGuildBaseInfoView.SendMessage("ShowAdmissionType", true);
    }

    private void SetMemberList()
    {
        GuildHomeBasic infoData = _showGuildInfoData._homeBasic;

        // The localized label comes first, then current/max members; for example, 12 members at a
        // level allowing 20 gives "label 12/20".
        _objectMemberCount.SendMessage("SetText", string.Format("{2} {0}/{1}", infoData.GetMemberBasicList().Count, GuildInfoData.GetGuildMaxMemberCountByLevel(infoData.GetLevel()), LocalTextData.GetLocalText(1117)));

        _objectGrid.SetActive(true);
        _objectGrid.SendMessage("SetOtherGuildInfoGrid", infoData);
    }

    private void SetButton()
    {
        // Both start hidden, so a player already in a guild sees neither.
        _objectRemainingText.SetActive(false);
        _objectRegistButton.SetActive(false);

        // A guild index of 0 is treated as the player having no guild.
        if (GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex() == 0)
        {
            if (GuildManager.isPendingGuild(_showGuildInfoData._homeBasic.GetGuildIndex()))
            {
                UpdateRequestSeconds();
            }
            else
            {
                _objectRegistButton.SetActive(true);
            }
        }
    }

    private void UpdateRequestSeconds()
    {
        _objectRegistButton.SetActive(false);
        _objectRemainingText.SetActive(true);

        GuildHomeBasic infoData = _showGuildInfoData._homeBasic;

        int leftSecond = 0;
        int hour = 0;
        int min = 0;

        // Clamped at zero. For example, 5400 seconds left shows 1 hour, because integer division
        // truncates, and 1500 seconds left shows 25 minutes.
        leftSecond = Mathf.Max(0, GuildManager._AUTO_CANCEL_REQUEST_SEC - (int)infoData.GetRequestSec());

        if (leftSecond <= 0)
        {
            _objectRemainingText.SendMessage("SetText", "TimeOut");
            // The timed-out request is dropped from the pending list, so the next SetButton call
            // offers the register button again.
            GuildManager.RemovePendingGuild(infoData.GetGuildIndex());
        }
        else if (leftSecond >= 3600)
        {
            hour = leftSecond / 3600;
            _objectRemainingText.SendMessage("SetText", string.Format("{0}\n{1} {2}", LocalTextData.GetLocalText(1141), hour, LocalTextData.GetLocalText(1134)));
        }
        else
        {
            min = leftSecond / 60 % 60;
            _objectRemainingText.SendMessage("SetText", string.Format("{0}\n{1} {2}", LocalTextData.GetLocalText(1141), min, LocalTextData.GetLocalText(1133)));
        }
    }

    public void OnClickRegister()
    {
        // The same membership check as SetButton, repeated here in case the click arrives after
        // the player joined a guild.
        if (GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex() != 0)
        {
            return;
        }

        GuildHomeBasic infoData = _showGuildInfoData._homeBasic;

        if (FindObjectManager.instance != null)
        {
            // MSG Message Receiver OnMsgOk , OnMsgX
            FindObjectManager.instance.SetMessageBox(new MessageBoxData( string.Format("[{0}]\n{1}", infoData.GetName(), LocalTextData.GetLocalText(1320)), this.gameObject, MsgBoxType.MSG_YESNO, 0, 2185, 1693));
        }
    }

    private void OnMsgOk()
    {
        // Register
        GuildHomeBasic infoData = _showGuildInfoData._homeBasic;

        // Free-admission guilds get request type 0, and the others get type 1, which is limited by
        // the pending checks below.
        if (infoData.GetAdmissionType() == GuildAdmissionType.Freedom)
        {
            WebServerModule.instance.Request(new GuildRegisterRequest(0, infoData.GetGuildIndex(), this.gameObject));
        }
        else
        {
            // 대기목록 체크

            // 이미 대기중인 길드 이다.
            if (GuildManager.isPendingGuild(infoData.GetGuildIndex()))
            {
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData( LocalTextData.GetLocalText(1157), null, MsgBoxType.MSG_BASE));
                }

                return;
            }

            // The number of simultaneous pending requests is capped by the guild info setting.
            if (GuildManager.GetPendingGuildListCount() < GuildInfoData.GetInfo()._guildMaxWaitingNumber)
            {
                WebServerModule.instance.Request(new GuildRegisterRequest(1, infoData.GetGuildIndex(), this.gameObject));
            }
            else
            {
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1158), null, MsgBoxType.MSG_BASE));
                }
            }
        }
    }

    /// <summary>
    /// Choosing No only closes the box.
    /// </summary>
    private void OnMsgX() { }

    private void RegisterFreeResult()
    {
        // If the guild window is open, it refetches its own info. Otherwise the modal is rebuilt
        // from the data it already holds.
        if(_objectGuildWindow != null && _objectGuildWindow.activeInHierarchy == true)
        {
            _objectGuildWindow.SendMessage("GetGuildInfo");
        }
        else if (_showGuildInfoData != null)
        {
            SetGuildInfoData(_showGuildInfoData);
        }
    }

    private void RegisterRequetResult()
    {
        // Asks the object stored with the data to refresh, then shows the countdown for the new
        // request.
        if(_showGuildInfoData._object != null && _showGuildInfoData._object.activeInHierarchy == true)
        {
            _showGuildInfoData._object.SendMessage("UpdateWindow");
        }

        UpdateRequestSeconds();
    }
}
