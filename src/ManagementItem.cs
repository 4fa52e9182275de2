/*
 * Configures one row of the guild management grid and forwards its button clicks to an
 * event-trigger object. Awake creates a character icon under the row. One of three setters, for
 * guild members, join applicants or master-change candidates, then stores the member, picks the
 * row mode, sets up up to three buttons and labels, and fills the icon and the last-login text.
 * Clicks use SendMessage on the object passed to SetEventTrigger, so that object must be set
 * before any button is pressed. The expel confirmation box targets this row, and its OnMsgOk sends
 * the expulsion on.
 */
using System;
using UnityEngine;

public class ManagementItem : MonoBehaviour
{
    /// <summary>
    /// Parallel to _objectLabel. All setters use slots 0 to 2, so both arrays need at least three
    /// entries.
    /// </summary>
    public GameObject[] _objectbutton;
    public GameObject[] _objectLabel;
    public GameObject _objectSubMasterChangeButton;
    public GameObject _objectUserInfo;
    public GameObject _objectAccessTime;
    public Color32 _colorAccessTimeNormal;
    public Color32 _colorAccessTimeGreen;
    /// <summary>
    /// Position and scale applied to the spawned character icon in Awake, relative to this row.
    /// </summary>
    public Vector3 _iconPos = new Vector3(-262f, 0f, 0f);
    public Vector3 _iconScale = new Vector3(0.7f, 0.7f, 1f);

    GuildMemberBasic                    _data       = null;
    /// <summary>
    /// Selects what OnClickButton1 and OnClickButton2 do. Each setter overwrites it.
    /// </summary>
    ManagementItemType                  _type       = ManagementItemType.MT_ManagementMember;

    GameObject                          _objectEventTrigger = null;
    GameObject                          _objectCharIcon     = null;

    /// <summary>
    /// Seconds per day, hour and minute, used as the thresholds in SetAceessTime.
    /// </summary>
    readonly int ONE_DAYS_SECONDS   = 60 * 60 * 24;
    readonly int ONE_HOUR_SECONDS   = 60 * 60;
    readonly int ONE_MIN_SECONDS    = 60;
     
    void Awake()
    {
        // Each row spawns its own icon once and reuses it in every later SetItemInfo call.
        _objectCharIcon     = Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon")) as GameObject;
        Transform _transform    = _objectCharIcon.transform;
        _transform.parent       = this.transform;
        _transform.localPosition= _iconPos;
        _transform.localScale   = _iconScale;
        _transform.localRotation= Quaternion.identity;
    }

    void SetEventTrigger(GameObject _object)
    {
        // Target of every click message and of the expel confirmation. It stays null until this is
        // called.
        _objectEventTrigger = _object;
    }

    /// <summary>
    /// Layout for a guild member row. A master row has every button hidden. Other rows show the
    /// rank toggle, labelled for demotion or promotion, plus the buttons below.
    /// </summary>
    void SetManagement(GuildMemberBasic _basic)
    {
        _data = _basic;
        _type = ManagementItemType.MT_ManagementMember;

        if (_data.GetMemberType() == GuildMemberPosition.GMP_MASTER)
        {
            _objectSubMasterChangeButton.SetActive(false);
            for(int i = 0, iMax = _objectbutton.Length; i < iMax; ++i)
            {
                _objectbutton[i].SetActive(false);
            }
        }
        else
        {
            _objectSubMasterChangeButton.SetActive(true);
            if (_data.GetMemberType() == GuildMemberPosition.GMP_SUB_MASTER)
            {
                _objectSubMasterChangeButton.SendMessage("SetText", LocalTextData.GetLocalText(3012));
            }
            else
            {
                _objectSubMasterChangeButton.SendMessage("SetText", LocalTextData.GetLocalText(3011));
            }

            // Slot 0 is hidden and slot 1 is shown before its label is chosen.
            int _buttonIndex = 0;
            _objectbutton[_buttonIndex++].SetActive(false);
            _objectbutton[_buttonIndex].SetActive(true);
            // A house state outside these four cases leaves the index at 1, so the two lines after
            // the switch relabel slot 1 as the info button.
            switch ((GuildMemberHouseState)_data.GetUserHouseState())
            {
                case GuildMemberHouseState.NONE:
                case GuildMemberHouseState.RESERVATION_LEAVE:
                    _objectLabel[_buttonIndex++].SendMessage("SetText", LocalTextData.GetLocalText(1132));            // 추방하기
                    break;
                case GuildMemberHouseState.RESERVATION_EXPELLED:
                case GuildMemberHouseState.RESERVATION_EXPELLED_AND_LEAVE:
                    _objectLabel[_buttonIndex++].SendMessage("SetText", LocalTextData.GetLocalText(2954));      // 추방예약 해제하기
                    break;
            }
            _objectbutton[_buttonIndex].SetActive(true);
            _objectLabel[_buttonIndex++].SendMessage("SetText", LocalTextData.GetLocalText(1122));
        }

        SetItemInfo();
        SetAceessTime();
    }

    /// <summary>
    /// Applicant row with approve, reject and info buttons in slots 0, 1 and 2.
    /// </summary>
    void SetWaitMember(GuildMemberBasic _basic)
    {
        _data = _basic;
        _type = ManagementItemType.MT_WaitMembers;

        int _buttonIndex = 0;
        _objectbutton[_buttonIndex].SetActive(true);
        _objectLabel[_buttonIndex++].SendMessage("SetText", LocalTextData.GetLocalText(1027));              //허가하기
        _objectbutton[_buttonIndex].SetActive(true);
        _objectLabel[_buttonIndex++].SendMessage("SetText", LocalTextData.GetLocalText(1028));              // 거절하기
        _objectbutton[_buttonIndex].SetActive(true);
        _objectLabel[_buttonIndex++].SendMessage("SetText", LocalTextData.GetLocalText(1122));              // 정보보기

        SetItemInfo();
        SetAceessTime();
    }

    /// <summary>
    /// Master-change row with slot 0 hidden, appoint in slot 1 and info in slot 2.
    /// </summary>
    void SetMasterChangeMember(GuildMemberBasic _basic)
    {
        _data = _basic;
        _type = ManagementItemType.MT_ChangeMaster;

        int _buttonIndex = 0;
        _objectbutton[_buttonIndex++].SetActive(false);       
        _objectbutton[_buttonIndex].SetActive(true);
        _objectLabel[_buttonIndex++].SendMessage("SetText", LocalTextData.GetLocalText(1130));              //임명하기
        _objectbutton[_buttonIndex].SetActive(true);
        _objectLabel[_buttonIndex++].SendMessage("SetText", LocalTextData.GetLocalText(1122));              // 정보보기

        SetItemInfo();
        SetAceessTime();
    }

    void SetItemInfo()
    {
        // Player info and leader character data are used without null checks, so both must be
        // present.
        GamePlayerInfoCardBasic _playerInfoBasic    = _data.GetPlayerInfoData();

        SimpleBattleData _leaderCharInfoData        = _playerInfoBasic.GetLeaderCharData();
        CharBasic     _leaderCharBasic              = _playerInfoBasic.GetLeaderCharData().GetCharBasic();
        if (_leaderCharBasic == null)
        {
            // This early return also skips SetUserInfo, so the user-info widget keeps whatever it
            // showed before.
            _objectCharIcon.SetActive(false);
            return;
        }
        else
        {
            _objectCharIcon.SetActive(true);
            // The icon image comes from the design that matches the leader's costume code.
            _objectCharIcon.SendMessage("SetCharPath", _leaderCharBasic.GetCharDesignBasic(_playerInfoBasic.GetLeaderCharData()._costumeCode)._uiIconImageName);
            _objectCharIcon.SendMessage("SetStar", _leaderCharBasic);
            _objectCharIcon.SendMessage("SetCharType", _leaderCharBasic._type);
            _objectCharIcon.SendMessage("SetFrame", _leaderCharInfoData._magicValue1);
            _objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_leaderCharInfoData._level, _leaderCharBasic._growthInfo._maxLevel));
        }

        _objectUserInfo.SendMessage("SetUserInfo", _data);
    }

    /// <summary>
    /// Formats the time since last login into the local template by replacing "[1]", and picks the
    /// text color.
    /// </summary>
    void SetAceessTime()
    {
        //  %[1] 접속중
        string _strAccessTimeText               = LocalTextData.GetLocalText(1029);

        //  초
        int _accessSec                          = _data.GetLoginSec();
        // Splits the seconds into parts. For example, 14,030 seconds gives Hours 3 and Minutes 53,
        // with 50 seconds left over.
        TimeSpan _accessTime                    = new TimeSpan(0, 0, _accessSec);
        string _accessTimeText                  = string.Empty;

        //현재는/ 이틀/ 3시간 53분/ 5분 전/ 
        Color _loginTimeColor                   = _colorAccessTimeNormal;

        // More than 86,400 seconds shows whole days only. For example, 93,600 seconds (26 hours)
        // shows 1 day and keeps the normal color.
        if(_accessSec > ONE_DAYS_SECONDS)
        {
            //  일
            _accessTimeText     = string.Format("{0}{1}", _accessTime.Days, LocalTextData.GetLocalText(2012));
            _strAccessTimeText  = _strAccessTimeText.Replace("[1]", _accessTimeText);
        }
        else
        {
            // 14,030 seconds shows "3h 53m" in the local units, and 300 seconds shows "5m".
            if(_accessSec > ONE_HOUR_SECONDS)
            {
                _accessTimeText = string.Format("{0}{1} {2}{3}", _accessTime.Hours, LocalTextData.GetLocalText(10), _accessTime.Minutes, LocalTextData.GetLocalText(2010));
                _strAccessTimeText = _strAccessTimeText.Replace("[1]", _accessTimeText);
            }
            else if(_accessSec > ONE_MIN_SECONDS)
            {
                _accessTimeText = string.Format("{0}{1}", _accessTime.Minutes, LocalTextData.GetLocalText(2010));
                _strAccessTimeText = _strAccessTimeText.Replace("[1]", _accessTimeText);
            }
            else
            {
                // Sixty seconds or less replaces the whole template with a single local text.
                _strAccessTimeText = LocalTextData.GetLocalText(2485);
            }
            // Any login within a day is drawn in the green color.
            _loginTimeColor = _colorAccessTimeGreen;
        }
        _objectAccessTime.SetActive(true);
        _objectAccessTime.SendMessage("SetText", _strAccessTimeText);
        _objectAccessTime.SendMessage("SetTextColor", _loginTimeColor);
    }

    public void OnChangeMemberPositionClick()
    {
        // Sends the whole member, because OnChangeMemberPosition needs both rank and name.
        _objectEventTrigger.SendMessage("OnChangeMemberPosition", _data);
    }

    public void OnClickButton1()
    {
        // Only applicant rows act on button 1, by sending an approval. The other modes ignore it.
        switch (_type)
        {
            case ManagementItemType.MT_ManagementMember:
                break;
            case ManagementItemType.MT_WaitMembers:
                _objectEventTrigger.SendMessage("OnGuildRegisterRequestAgree", _data.GetIndex());
                break;
            case ManagementItemType.MT_ChangeMaster:
                break;
        }
    }

    public void OnClickButton2()
    {
        switch (_type)
        {
            case ManagementItemType.MT_ManagementMember:
                GuildMemberHouseState _userhouseState               = (GuildMemberHouseState)_data.GetUserHouseState();

                // A member with no expulsion reserved gets a yes/no box that targets this row,
                // which leads to OnMsgOk below. A reserved member gets a request to cancel the
                // reservation instead.
                switch (_userhouseState)
                {
                    case GuildMemberHouseState.NONE:
                    case GuildMemberHouseState.RESERVATION_LEAVE:
                        {
                            string _strText = LocalTextData.GetLocalText(3004);
                            _strText        = _strText.Replace("@", _data.GetPlayerInfoData().GetPlayerName());
                            FindObjectManager.instance.SetMessageBox(new MessageBoxData(_strText, this.gameObject, MsgBoxType.MSG_YESNO, 0.0f, 1696, 1693));
                        }
                        break;
                    case GuildMemberHouseState.RESERVATION_EXPELLED:
                    case GuildMemberHouseState.RESERVATION_EXPELLED_AND_LEAVE:
                        {
                            _objectEventTrigger.SendMessage("CancelReservationGuildExpelles", _data.GetIndex());
                        }
                        break;
                }
                break;
            case ManagementItemType.MT_WaitMembers:
                // Rejecting an applicant goes through the event trigger without confirmation.
                _objectEventTrigger.SendMessage("OnGuildRegisterRequestCancel", _data.GetIndex());
                break;
            case ManagementItemType.MT_ChangeMaster:
                // Master-change rows send the whole member for the appointment.
                _objectEventTrigger.SendMessage("OnGuildMasterPositionChange", _data);
                break;
        }
    }

    public void OnClickButton3()
    {
        // Button 3 always shows player info, whatever the row mode.
        _objectEventTrigger.SendMessage("ShowPlayerInfo", _data);
    }

    void OnMsgOk()
    {
        // Confirmed expulsion: forwards this row's member index.
        _objectEventTrigger.SendMessage("OnGuildExpelled", _data.GetIndex());
    }

    /// <summary>
    /// A declined expulsion needs no cleanup, because this row stores no pending state.
    /// </summary>
    void OnMsgX()
    {

    }
}
