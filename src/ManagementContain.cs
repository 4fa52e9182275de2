/*
 * Drives the guild management panel: it fills a title and a grid from the player's guild home
 * info, and it turns grid-row events into server requests. Rows report actions by message name:
 * position changes, expulsion reservations, expulsion, join approval or rejection, and info
 * display. Actions that need confirmation first store the pending target and a message type, then
 * open a yes/no box aimed at this object. The shared OnMsgOk and OnMsgX handlers then send the
 * stored request or discard it. Request callbacks refresh the title and the grid.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManagementContain : MonoBehaviour {
    /// <summary>
    /// Tells the shared OnMsgOk which request a confirmation belongs to. MCMT_CHANGEPOSITION has
    /// the same value, 0, as MCMT_NONE, so the two cannot be told apart at runtime.
    /// </summary>
    private enum ManagementContainMsgType
    {
        MCMT_NONE = 0,
        MCMT_CHANGEPOSITION = MCMT_NONE,
        MCMT_RESERVATION_EXPELLED,
    }

    public GameObject _objectMemberManagerWindow;
    public GameObject _objectGrid;
    public UILabel _labelTitle;
    public ManagementType _type;

    /// <summary>
    /// Set just before a yes/no box opens and reset to MCMT_NONE after either answer.
    /// </summary>
    ManagementContainMsgType _msgType = ManagementContainMsgType.MCMT_NONE;

    GuildHomeBasic                  _homeBasic      = null;
    /// <summary>
    /// Pending promotion or demotion built by OnChangeMemberPosition and sent only if OnMsgOk sees
    /// the position-change type. It is cleared on select, on disable and on cancel.
    /// </summary>
    ChangePositionData              _chagePositionData = null;
    /// <summary>
    /// Member picked by ReservationGuildExpelled, kept until the confirmation is answered.
    /// </summary>
    GuildMemberBasic _reservationExpelledMemberBasic = null;


    /// <summary>
    /// Fetches the guild home info again on every select and drops any unconfirmed position change
    /// before redrawing.
    /// </summary>
    void SelectWindow()
    {
        _chagePositionData      = null;
        _homeBasic              = GuildManager.GetMyGuildHomeInfo();
        UpdateManagement();
    }

    void OnDisable()
    {
        _chagePositionData = null;
        _objectGrid.SetActive(false);

        // Keeps the current wait list in player prefs when a join-management panel closes. The
        // null check covers a panel that was never selected.
        if (_homeBasic != null && _type == ManagementType.MT_WAITMEMBER)
        {
            GuildManager.GetGuildMyInfoPlayerPrefs().SetWaitMemberList(_homeBasic.GetWaitMemberBasicList());
        }
    }

    void UnSelectWindow()
    {

    }

    /// <summary>
    /// Builds the title from the panel type and then hands the home info to the grid. For a
    /// non-member panel with, for example, 3 waiting players, the title is the local text followed
    /// by " 3". That branch needs _homeBasic to be loaded.
    /// </summary>
    void UpdateManagement()
    {
        if(_type == ManagementType.MT_MEMBER)
        {
            _labelTitle.text = LocalTextData.GetLocalText(1128);      // "길드원 관리";
        }
        else
        {
            _labelTitle.text = string.Format("{0} {1}", LocalTextData.GetLocalText(1131), _homeBasic.GetWaitMemberBasicList().Count);       // "가입 관리"
        }

        _objectGrid.SetActive(true);
        _objectGrid.SendMessage("SetManagementGrid", _homeBasic);   
    }

    /// <summary>
    /// Toggles a member's rank: a sub master is offered demotion to member, and anyone else is
    /// offered promotion to sub master if a slot is free. A click on the player's own entry is
    /// ignored.
    /// </summary>
    void OnChangeMemberPosition(GuildMemberBasic _memberBasic)
    {
        if(_memberBasic.GetIndex() == UserDataManager.UserData.GetUserIndex())
        {
            return;
        }

        _chagePositionData  = null;

        if(_memberBasic.GetMemberType() == GuildMemberPosition.GMP_SUB_MASTER)
        {
            if(_memberBasic.GetPlayerInfoData() != null)
            {
                string _memberName  = _memberBasic.GetPlayerInfoData().GetPlayerName();
                string _msgText     = LocalTextData.GetLocalText(3017);
                _msgText            = _msgText.Replace("@", _memberName);

                _chagePositionData  = new ChangePositionData(_memberBasic, GuildMemberPosition.GMP_MEMBER);
                if (FindObjectManager.instance != null)
                {
                    // Because MCMT_NONE equals MCMT_CHANGEPOSITION, this value sends OnMsgOk into
                    // its position-change branch.
                    _msgType = ManagementContainMsgType.MCMT_NONE;
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(_msgText, this.gameObject, MsgBoxType.MSG_YESNO, 0.0f, 2179, 1693));
                }
            }
        }
        else
        {
            // Promotion is offered only while the sub-master count is strictly below the maximum.
            // For example, with a maximum of 2 and 2 sub masters already, the info box below opens
            // instead.
            if(GuildInfoData.GetInfo()._guildSubMasterMaxCount > _homeBasic.GetMemberCountByPosition(GuildMemberPosition.GMP_SUB_MASTER))
            {
                if(_memberBasic.GetPlayerInfoData() != null)
                {
                    string _memberName = _memberBasic.GetPlayerInfoData().GetPlayerName();
                    string _msgText = LocalTextData.GetLocalText(3003);
                    _msgText = _msgText.Replace("@", _memberName);

                    _chagePositionData = new ChangePositionData(_memberBasic, GuildMemberPosition.GMP_SUB_MASTER);
                    if (FindObjectManager.instance != null)
                    {
                        _msgType = ManagementContainMsgType.MCMT_NONE;
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(_msgText, this.gameObject, MsgBoxType.MSG_YESNO, 0.0f, 2179, 1693));
                    }
                }
            }
            else
            {
                if (FindObjectManager.instance != null)
                {
                    string _msgText     = LocalTextData.GetLocalText(3016);
                    _msgText            = _msgText.Replace("@", LocalTextData.GetLocalText(3006));
                    // "@" takes a local text and "$" takes the sub-master limit. The box has a
                    // null target, so no OnMsgOk comes back here.
                    _msgText            = _msgText.Replace("$", GuildInfoData.GetInfo()._guildSubMasterMaxCount.ToString());

                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(_msgText, null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
            }
        }
    }

    /// <summary>
    /// Runs when this object's yes/no box is confirmed and sends the request matching the stored
    /// message type.
    /// </summary>
    void OnMsgOk()
    {
        if (_msgType == ManagementContainMsgType.MCMT_CHANGEPOSITION)
        {
            if (_chagePositionData != null)
            {
                WebServerModule.instance.Request(new GuildPositionChange(_chagePositionData, OnCompletePositionChange));
            }
        }
        else if (_msgType == ManagementContainMsgType.MCMT_RESERVATION_EXPELLED)
        {
            if (_reservationExpelledMemberBasic != null)
            {
                WebServerModule.instance.Request(new GuildReservationExpelledRequest(_reservationExpelledMemberBasic, OnRequestCompleteRequest));
            }
        }

        // Reset after every confirmation so a later box answer cannot resend an old request.
        _msgType = ManagementContainMsgType.MCMT_NONE;
    }

    /// <summary>
    /// On cancel, both pending targets are dropped together, whichever box was open.
    /// </summary>
    void OnMsgX()
    {
        _reservationExpelledMemberBasic = null;
        _chagePositionData      = null;
        _msgType = ManagementContainMsgType.MCMT_NONE;
    }

    void OnCompletePositionChange()
    {
        _objectGrid.SendMessage("UpdateGridList");
    }

    /// <summary>
    /// Approves a join request for the given user straight away, with no confirmation step.
    /// </summary>
    void OnGuildRegisterRequestAgree(uint _userIndex)
    {
        WebServerModule.instance.Request(new GuildRegisterRequestAgree(_homeBasic.GetGuildIndex(), _userIndex, OnRequestCompleteRequest));
    }

    /// <summary>
    /// Expels straight away. The row has already asked for confirmation before sending this.
    /// </summary>
    void OnGuildExpelled(uint _userIndex)
    {
        WebServerModule.instance.Request(new GuildExpelled(this.gameObject, _userIndex, OnRequestCompleteRequest));
    }

    // 추방 예약.
    void ReservationGuildExpelled(uint _selectUserIndex)
    {
        // 추방예약 걸기
        if (_homeBasic != null)
        {
            // If the lookup fails, the field becomes null and no box opens. If player info or the
            // box manager is missing, the member stays stored but no box opens.
            _reservationExpelledMemberBasic = _homeBasic.GetMemberByIndex(_selectUserIndex);
            if (_reservationExpelledMemberBasic != null)
            {
                GamePlayerInfoCardBasic _playerInfoBasic    = _reservationExpelledMemberBasic.GetPlayerInfoData();
                if(_playerInfoBasic != null && FindObjectManager.instance != null)
                {
                    _msgType = ManagementContainMsgType.MCMT_RESERVATION_EXPELLED;
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2952).Replace("@", _playerInfoBasic.GetPlayerName()), this.gameObject, MsgBoxType.MSG_YESNO, 0.0f, 2953, 1145));
                }
            }
        }
    }

    void CancelReservationGuildExpelles(uint _selectUserIndex)
    {
        if (_homeBasic != null)
        {
            GuildMemberBasic _memberBasic   = _homeBasic.GetMemberByIndex(_selectUserIndex);
            if(_memberBasic != null)
            {
                // Only members in one of the two expulsion-reserved states send a cancel request.
                // The states NONE and RESERVATION_LEAVE, and any other value, do nothing.
                switch ((GuildMemberHouseState)_memberBasic.GetUserHouseState())
                {
                    case GuildMemberHouseState.NONE:
                    case GuildMemberHouseState.RESERVATION_LEAVE:
                        return;
                    case GuildMemberHouseState.RESERVATION_EXPELLED:
                    case GuildMemberHouseState.RESERVATION_EXPELLED_AND_LEAVE:
                        {
                            WebServerModule.instance.Request(new GuildReservationExpelledCancelRequest(_memberBasic, OnCompleteCancleReservation));
                        }
                        break;
                    default:
                        {

                        }
                        break;
                }
            }
        }
    }

    void OnCompleteCancleReservation()
    {
        _objectGrid.SendMessage("UpdateGridList");
    }

    /// <summary>
    /// Updates the title first, because the waiting-member count may have changed, and then
    /// refreshes the grid rows.
    /// </summary>
    void OnRequestCompleteRequest()
    {
        UpdateManagement();
        _objectGrid.SendMessage("UpdateGridList");
    }

    void OnGuildRegisterRequestCancel(uint _userIndex)
    {
        // Wraps the single guild index and user index into lists for the request.
        List<uint>          _guildList  = new List<uint>();
        List<uint>          _userList   = new List<uint>();
        _guildList.Add(_homeBasic.GetGuildIndex());
        _userList.Add(_userIndex);

        if(_userList.Count == 0)
        {
            return;
        }

        WebServerModule.instance.Request(new GuildRegisterRequestCancel(1, _guildList, _userList, OnRequestCancelCompleteRequest));
    }

    /// <summary>
    /// Shows a notice for the cancelled request and then redraws the title and the grid.
    /// </summary>
    void OnRequestCancelCompleteRequest()
    {
        if (FindObjectManager.instance != null)
        {
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(3087), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
        }

        UpdateManagement();
        _objectGrid.SendMessage("UpdateGridList");
    }

    void ShowPlayerInfo(GuildMemberBasic _basic)
    {
        // Only the member's index is passed to the window.
        _objectMemberManagerWindow.SendMessage("ShowPlayerInfoCard", _basic.GetIndex());
    }
}
