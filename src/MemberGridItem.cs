/*
 * Drives one row of a guild member list. Awake spawns a character icon under the row.
 * SetMemberItem (own guild) or SetOtherMemberItem (other guild) then stores a GuildMemberBasic in
 * _data and fills the icon, user info, button, access time and notices from it. Those setup
 * methods are private, so other objects reach them through Unity messaging, and SetEventTrigger
 * must be sent before clicks can be forwarded to the owning panel. Clicks either request today's
 * attendance for the local player or forward the member index. Introduction edits are validated
 * and sent to the server, and server callbacks refresh the row.
 */
using UnityEngine;

public class MemberGridItem : MonoBehaviour {
	public GameObject _objectUserInfo = null;
	public Vector3 _myGuilduserInfoPos = Vector3.zero;
	public Vector3 _otherGuilduserInfoPos = Vector3.zero;

	public GameObject _objectAccessTime = null;
	public Color32	 _colorAccessTimeNormal;
	public Color32	 _colorAccessTimeGreen;
	public GameObject _objectButton = null;
	public Color _normalLabelTopColor;
	public Color _normalLabelBotColor;
	public Color _disableBackColor;
	public Color _disableLabelTopColor;
	public Color _disableLabelBotColor;
	public GameObject _objectDismissionObject = null;

	public GameObject _objectAttendanceIssue  = null;
	public GameObject _objectAttendanceIcon   = null;


	public GameObject _objectUserIntroduce	  = null;
	public UILabel _labelIntroduce	   = null;
	public UIInput _input = null;
	public Vector3 _inputIntroductionPos = Vector3.zero;
	public Vector3 _nomalIntroductionPos  = Vector3.zero;
	public GameObject _objectReservationMent = null;
	private GameObject _objectCharIcon		 = null;
	private GameObject _objectEventTrigger		 = null;

	private GuildMemberBasic _data = null;

	private bool _isMyGuildItem = false;
	public Vector3 _iconPos = new Vector3 (-262,0.0f,0.0f);
	public Vector3 _iconScale = new Vector3 (0.58f,0.58f,1.0F);
	public string _pointButtonName = "bt_point";
	public string _normalButtonName = "bt_normal";

	/// <summary>
	/// Thresholds for SetAceessTime: 86400, 3600 and 60 seconds.
	/// </summary>
	readonly int ONE_DAYS_SECONDS = 1 * 24 * 60 * 60;
	readonly int ONE_HOUR_SECONDS = 1 * 60 * 60;
	readonly int ONE_MIN_SECONDS  =  60;
	// Use this for initialization
	void Awake () {
		// Runs once per row, so _iconPos and _iconScale must already hold their serialized values
		// here; later changes to them are not applied.
		_objectCharIcon 	  = Instantiate(Resources.Load ("Prefabs/Icon/CharSimpleIcon")) as GameObject;
		Transform var         = _objectCharIcon.transform;
		// Setting parent keeps the world pose, so the local position, scale and rotation are set
		// afterwards.
		var.parent            = this.transform;
		var.localPosition     = _iconPos;
		var.localScale        = _iconScale;
		var.localRotation     = Quaternion.identity;
	}

	void SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	void SetMemberItem(GuildMemberBasic _basic)
	{
		// _isMyGuildItem is what lets OnClickMemberButton handle attendance instead of forwarding
		// the click.
		_isMyGuildItem = true;
		// _data must be assigned before SetItemInfo and the later steps, because they all read it.
		_data		   = _basic;
		SetItemInfo (_myGuilduserInfoPos);
		_labelIntroduce.text = _data.GetIntroduce ();
		SetButton ();
		SetAceessTime ();
		CheckMemberHomeState ();
	}


	//길드 가지 않은 사람
	void SetOtherMemberItem(GuildMemberBasic _basic)
	{
		// Hides every own-guild-only object, because none of SetButton, SetAceessTime or
		// CheckMemberHomeState runs for these rows.
		_objectReservationMent.SetActive(false);
		_objectAttendanceIcon.SetActive(false);
		_objectUserIntroduce.SetActive(false);
		_objectDismissionObject.SetActive (false);
		_objectAttendanceIssue.SetActive (false);
		_isMyGuildItem = false;
		_data		   = _basic;
		SetItemInfo (_otherGuilduserInfoPos);
		_labelIntroduce.text = string.Empty;
		_objectCharIcon.SendMessage("SetDisable",false);
		_objectButton.SendMessage ("SetText",LocalTextData.GetLocalText (1017));
		_objectButton.SendMessage ("ChangeSpriteByName",_normalButtonName);
		_objectAccessTime.SetActive (false);
	}
	void SetItemInfo(Vector3 _pos)
	{
		GamePlayerInfoCardBasic  playerBasic  = _data.GetPlayerInfoData ();
		SimpleBattleData		 leaderBasic  = playerBasic.GetLeaderCharData ();
		CharBasic				 charData     = leaderBasic.GetCharBasic ();

		// With no leader character, the method returns before _objectUserInfo is filled or moved,
		// so that object keeps whatever it showed before.
		if (charData == null) {
			_objectCharIcon.SetActive (false);
			return;
		} else {
			_objectCharIcon.SetActive (true);
			// The costume code picks which design's icon image is shown.
			_objectCharIcon.SendMessage ("SetCharPath", charData.GetCharDesignBasic (leaderBasic._costumeCode)._uiIconImageName);
			_objectCharIcon.SendMessage ("SetStar", charData);
			_objectCharIcon.SendMessage ("SetCharType", charData._type);
			_objectCharIcon.SendMessage ("SetFrame", leaderBasic._magicValue1);
			_objectCharIcon.SendMessage ("SetLevelByData", new IconLevelData (leaderBasic._level, charData._growthInfo._maxLevel));

			_objectUserInfo.SendMessage ("SetUserInfo", _data);
			_objectUserInfo.transform.localPosition = _pos;
		}
	}


	void SetButton()
	{
		_objectAttendanceIssue.SetActive (false);
		// Only the local player's own row gets the attendance button; other rows get the plain
		// button and a hidden introduction editor.
		if (_data.GetIndex () == UserDataManager.UserData.GetUserIndex ()) {
			string buttonName		= _normalButtonName;
			Color  buttonColor		= _disableBackColor;
			Color  buttonTopColor	= _disableLabelTopColor;
			Color  buttonBotColor	= _disableLabelBotColor;
			// Ready to attend whenever the stored attendance date differs from today, for example
			// yesterday's date.
			bool   isReadyAtt       = _data.GetAttendance () != GlobalDateManager.GetTodayDate ();

			if (isReadyAtt) {
				buttonName = _pointButtonName;
				buttonColor = Color.white;
				buttonTopColor = _normalLabelTopColor;
				buttonBotColor = _normalLabelBotColor;
				_objectAttendanceIssue.SetActive (true);
			} 
			_objectButton.SendMessage ("SetSpriteColor", buttonColor);
			_objectButton.SendMessage ("ChangeSpriteByName",buttonName);
			_objectButton.SendMessage ("SetText",LocalTextData.GetLocalText (1123));
			_objectButton.SendMessage ("SetTextTopGradation",buttonTopColor);
			_objectButton.SendMessage ("SetTextBottomGradation",buttonBotColor);
			_objectUserIntroduce.SetActive (true);
			_labelIntroduce.transform.localPosition = _inputIntroductionPos;
		} else {
			_objectUserIntroduce.SetActive (false);
			_labelIntroduce.transform.localPosition = _nomalIntroductionPos;
			_objectAttendanceIssue.SetActive (false);
			_objectButton.SendMessage ("SetSpriteColor",Color.white);
			_objectButton.SendMessage ("ChangeSpriteByName",_normalButtonName);
			_objectButton.SendMessage ("SetText",LocalTextData.GetLocalText (1017));
			_objectButton.SendMessage ("SetTextTopGradation",_normalLabelTopColor);
			_objectButton.SendMessage ("SetTextBottomGradation",_normalLabelBotColor);
		}

		// Runs for every member: anyone who attended today gets an enabled icon and the attendance
		// mark, and everyone else gets a disabled icon.
		if (_data.GetAttendance () == GlobalDateManager.GetTodayDate ()) {
			_objectCharIcon.SendMessage ("SetDisable", false);
			_objectAttendanceIcon.SetActive (true);
		} else {
			_objectCharIcon.SendMessage ("SetDisable", true);
			_objectAttendanceIcon.SetActive (false);
		}
	}

	void SetAceessTime()
	{
		// Hidden first, because only the over-a-day branch may show it again through
		// CheckMasterDismission.
		_objectDismissionObject.SetActive (false);
		string  loginText = LocalTextData.GetLocalText (1029);
		int     loginSec  = _data.GetLoginSec ();
		// Examples: 90061 seconds takes the day branch with dt.Days 1; 5400 gives 1 hour 30
		// minutes; 90 gives 1 minute; 60 or less uses text 2485 alone.
		System.TimeSpan dt = new System.TimeSpan (0, 0, loginSec);
		string        daysStr   = string.Empty;
		Color         textColor = _colorAccessTimeNormal;
		// Absences longer than a day keep the normal color; shorter ones turn green.
		if (loginSec > ONE_DAYS_SECONDS) {
			daysStr = string.Format ("{0}{1}", dt.Days,LocalTextData.GetLocalText (2012));
			loginText = loginText.Replace ("[1]",daysStr);
			CheckMasterDismission (dt.Days);
		} else {
			if(loginSec > ONE_HOUR_SECONDS)	{
				daysStr   = string.Format ("{0}{1} {2}{3}",dt.Hours,LocalTextData.GetLocalText (10),dt.Minutes,LocalTextData.GetLocalText (2010));
				loginText = loginText.Replace ("[1]",daysStr);
			}else if(loginSec > ONE_MIN_SECONDS) {
				daysStr   = string.Format ("{0}{1}",dt.Minutes,LocalTextData.GetLocalText (2010));
				loginText = loginText.Replace ("[1]",daysStr);
			} else {
				loginText = LocalTextData.GetLocalText (2485);
			}
			textColor = _colorAccessTimeGreen;
		}

		_objectAccessTime.SetActive (true);
		_objectAccessTime.SendMessage ("SetText",loginText);
		_objectAccessTime.SendMessage ("SetTextColor",textColor);

	}

	void CheckMasterDismission(int _day)
	{
		if (_data.GetMemberType () == GuildMemberPosition.GMP_MASTER) {
			// Only masters are checked. With _guildDismissTime 7, a master away 8 days gets the
			// notice with "@" replaced by 8, while one away 7 days does not.
			if (_day > GuildInfoData.GetInfo ()._guildDismissTime) {
				string lastLoginStr = LocalTextData.GetLocalText (3018);
				lastLoginStr = lastLoginStr.Replace ("@",_day.ToString ());
				_objectDismissionObject.SetActive (true);
				_objectDismissionObject.SendMessage ("SetText",lastLoginStr);
			}
		} else {
			_objectDismissionObject.SetActive (false);
		}
	}

	public void OnClickMemberButton()
	{
		// Other guilds' rows and other members' rows fall to the else branch and ask the event
		// trigger to show that member's card.
		if (_isMyGuildItem && _data.GetIndex () == UserDataManager.UserData.GetUserIndex ()) {
			if (_data.GetAttendance () == GlobalDateManager.GetTodayDate ()) {
					// Already attended today: a message box appears only when today is also the
					// join day; otherwise the click does nothing.
					if (_data.GetAttendance () == _data.GetJoinDay ()) {
							if (FindObjectManager.instance != null) {
								FindObjectManager.instance.SetMessageBox (new MessageBoxData(LocalTextData.GetLocalText(3008),null,MsgBoxType.MSG_SHADOW_OK,0f,MsgCommandType.MCT_NONE,string.Empty,string.Empty,"GUI1*textbar_char1"));
							}
						}

			} else {
				// On completion, GuildTodayAttendanceResult redraws the button from _data.
				WebServerModule.instance.Request(new GuildTodayAttendance(GuildTodayAttendanceResult));
			}
		}else if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy) {
			_objectEventTrigger.SendMessage("ShowPlayerInfoCard",_data.GetIndex ());
		}
	}

	void GuildTodayAttendanceResult ()
	{
		SetButton ();
		// Lets the owning panel react to the new attendance, if a trigger was set and is active.
		if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy) {
			_objectEventTrigger.SendMessage("TodayRewardReciveCheck");
		}
	}

	public void OnClickDismissionButton()
	{
		if (_data.GetMemberType () == GuildMemberPosition.GMP_MASTER) {
			if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy) {
				_objectEventTrigger.SendMessage("OpenDismission",_data);
			}
		}
	}

	public void OnInputSummit()
	{
		// Blank input is rejected and the label is reset to the stored introduction.
		if (ChatInfoData.IsStringBlackSpace (_input.value)) {
			if(FindObjectManager.instance) {
				FindObjectManager.instance.SetMessageBox (new MessageBoxData(ChatInfoData.Data._localTextBlackSpace,null,MsgBoxType.MSG_TIMECLOSE,1.5f,MsgCommandType.MCT_NONE,string.Empty,string.Empty,"GUI1*textbar_char1"));
			}
			_labelIntroduce.text = _data.GetIntroduce ();
		} else {
			// The length is checked before newlines are stripped, so newline characters count
			// toward _guildIntroductionMaxCount.
			if (_input.value.Length > GuildInfoData.GetInfo ()._guildIntroductionMaxCount) {
				if (FindObjectManager.instance != null) {
					string alertMsg = LocalTextData.GetLocalText (2926).Replace ("@",GuildInfoData.GetInfo ()._guildIntroductionMaxCount.ToString ());
					FindObjectManager.instance.SetMessageBox (new MessageBoxData(alertMsg,null,MsgBoxType.MSG_BASE,0.0f,MsgCommandType.MCT_NONE,string.Empty,string.Empty,"GUI1*textbar_char1"));
				}
				_labelIntroduce.text = _data.GetIntroduce ();
				return;
			}
			// A request is sent only when the text differs from the stored one. Newlines are
			// removed from the input before it is sent.
			if (_input.value != _data.GetIntroduce ()) {
				_input.value = _input.value.Replace ("\n", string.Empty).Replace (System.Environment.NewLine, string.Empty);
				WebServerModule.instance.Request (new GuildMemberSetCommentRequest(_input.value,OnCompleteSummit));
			}
		}
	}
	void OnCompleteSummit()
	{
		// Saves the label's current text into _data, so later rejected inputs in OnInputSummit
		// reset to this text.
		_data.SetIntroduce (_labelIntroduce.text);
	}

	void CheckMemberHomeState()
	{
		// Hidden first, so NONE and any case whose condition fails show nothing.
		_objectReservationMent.SetActive (false);
		switch ((GuildMemberHouseState)_data.GetUserHouseState ()) {
			case GuildMemberHouseState.NONE:
				break;
			case GuildMemberHouseState.RESERVATION_EXPELLED:
			// The viewer's own rank decides this branch, not the listed member's rank: only a
			// master viewer sees text 2953.
			if (GuildManager.GetGuildMyInfoPlayerPrefs ().GetMemberType () == GuildMemberPosition.GMP_MASTER) {
				_objectReservationMent.SetActive (true);
				_objectReservationMent.SendMessage ("SetText",LocalTextData.GetLocalText (2953));
			}
				break;
			case GuildMemberHouseState.RESERVATION_EXPELLED_AND_LEAVE:
				// For this combined state, the master notice takes priority; a non-master sees
				// text 2951 only on their own row.
				if (GuildManager.GetGuildMyInfoPlayerPrefs ().GetMemberType () == GuildMemberPosition.GMP_MASTER) {
					_objectReservationMent.SetActive (true);
					_objectReservationMent.SendMessage ("SetText",LocalTextData.GetLocalText (2953));
				}else if(_data.GetIndex () == UserDataManager.UserData.GetUserIndex ()){
					_objectReservationMent.SetActive (true);
					_objectReservationMent.SendMessage ("SetText",LocalTextData.GetLocalText (2951));
				}
				break;
			case GuildMemberHouseState.RESERVATION_LEAVE:
				// Only the member who is leaving sees the leave notice on their own row.
				if (_data.GetIndex () == UserDataManager.UserData.GetUserIndex ()) {
					_objectReservationMent.SetActive (true);
					_objectReservationMent.SendMessage ("SetText",LocalTextData.GetLocalText (2951));
				}
				break;
		}
	}
}
