/*
 * Drives the panel for the player's own guild. On enable it loads the cached guild home data,
 * finds the local user's member entry, and fills the inputs, labels and child views, which it
 * talks to through SendMessage. Edits to the introduction and notice are compared against the home
 * data by SaveGuildInfoMod. The resulting _changType both toggles editing mode and decides which
 * system board posts follow a successful save. Leave, reward, level-up and master-dismissal
 * actions send WebServerModule requests whose callbacks refresh the panel or ask the guild window
 * to reload. Yes/no prompts record their purpose in _msgType so OnMsgOk knows which request to
 * send.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


public class MyGuild : MonoBehaviour 
{
	public GameObject _objectGuildWindow = null;
	public GameObject _objectGuildMemberList = null;
	public UILabel _labelGuildMemberCount = null;
	public GameObject _objectGuildBaseInfoView = null;
	public GameObject _objectGuildButtons = null;
	public GameObject _objectAttendanceInfo = null;
	public UIInput _inputScriptIntroduct = null;
	public UIInput _inputScriptNotice = null;
	public UILabel _labelTodayCount = null;
	public UILabel _labelRemainingTime = null;
	public GameObject _objectIntroductIssue = null;
	public GameObject _objectNoticeIssue = null;
	public GameObject _sortIntroductTitle = null;
	public GameObject _sortNoticeTitle = null;
	/// <summary>
	/// Which of the two texts differ from the stored guild data; CHANG_ALL means both do.
	/// </summary>
	enum ChangTextType
	{
		NONE = 0,
		CHANGE_NOTICE,
		CHANGE_INTRODUCT,
		CHANG_ALL
	}
	
	
	/// <summary>
	/// Set by SaveGuildInfoMod and read by RequestGuildInfoChangeResult, so it reflects the last
	/// comparison made before the save reply arrives.
	/// </summary>
	private ChangTextType _changType = ChangTextType.NONE;
	private GuildHomeBasic _myGuildHomeBasic = null;
	/// <summary>
	/// The local user's entry in the guild; most handlers dereference it without a null check, so
	/// they rely on OnEnable having found it.
	/// </summary>
	private GuildMemberBasic _myBasic = null;
	
	
	private GuildAdmissionType _admissionType = GuildAdmissionType.Acceptance;
	
	
	
	/// <summary>
	/// Seconds the panel must stay enabled before OnDisable records the current texts; _clearTime
	/// counts up toward it in DelayNewNoticeClear.
	/// </summary>
	private float _limitSec = 0.5f;
	private float _clearTime = 0f;
	
	
	
	/// <summary>
	/// Resets editing mode, then reloads the guild and finds the local user by user index. A
	/// waiting applicant is handed back to the guild window and the method returns early, so
	/// neither the refresh nor the delay coroutine runs. If no entry is found, the refresh is
	/// skipped but the delay still starts.
	/// </summary>
	void OnEnable()
	{
		_objectGuildButtons.SendMessage("SetChangeEditingMode", false);
		_myGuildHomeBasic = GuildManager.GetMyGuildHomeInfo();
		
		_myBasic = null;
		if( _myGuildHomeBasic != null )
		{
			_myBasic = _myGuildHomeBasic.GetMemberByIndex(UserDataManager.UserData.GetUserIndex());
		}
		
		if( _myBasic != null )
		{
			switch(_myBasic.GetMemberType())
			{
			case GuildMemberPosition.GMP_MEMBER:
			case GuildMemberPosition.GMP_MASTER:
			case GuildMemberPosition.GMP_SUB_MASTER:
				break;
			case GuildMemberPosition.GMP_WAITING:
				{
					_objectGuildWindow.SendMessage("GetGuildInfo");
				}
				return;
			}
			UpdateMyGuildInfo();
		}
		
		// Stopping first means every enable restarts the timer from zero instead of running two
		// counters at once.
		StopCoroutine("DelayNewNoticeClear");
		StartCoroutine("DelayNewNoticeClear");
	}

	/// <summary>
	/// Adds frame time until _limitSec is reached, for example about 30 frames at 60 fps for 0.5 s.
	/// It leaves _clearTime at or above the limit, which is the condition OnDisable checks.
	/// </summary>
	private IEnumerator DelayNewNoticeClear()
	{
		_clearTime = 0f;
		while( true )
		{
			_clearTime += Time.deltaTime;
			
			if( _limitSec <= _clearTime )
				break;
			
			yield return null;
		}
		GameUtil.Log("OnCompleteDelayNewNoticeClear");
	}
	
	/// <summary>
	/// Saves the shown introduction and notice to player prefs only if the delay finished, so a
	/// panel closed within half a second does not update the prefs that IsChangeIntroduct and
	/// IsChangeNotice are asked about. When LoadingManager.IsNotChangeLevel() is true, it returns
	/// before stopping coroutines and hiding the member list.
	/// </summary>
	void OnDisable()
	{
		if( _myGuildHomeBasic != null )
			{
				if( _limitSec <= _clearTime )
				{
					GuildManager.GetGuildMyInfoPlayerPrefs().SaveGuildIntoryAndNoti(_myGuildHomeBasic.GetIntroduction(), _myGuildHomeBasic.GetNotice());
				}
		}
		
		if(LoadingManager.IsNotChangeLevel() == true)
			return;
		
		StopAllCoroutines();
		_objectGuildMemberList.SetActive(false);
	}
	
	/// <summary>
	/// Copies the guild's texts into the inputs and shows an issue marker for each text the prefs
	/// report as changed. It then pushes the home data to the base info, buttons, attendance and
	/// member list views. Needs both _myGuildHomeBasic and _myBasic set; it is also the success
	/// callback for reward, level-up and leave-reservation requests.
	/// </summary>
	private void UpdateMyGuildInfo()
	{
		_inputScriptIntroduct.value = _myGuildHomeBasic.GetIntroduction();
		_inputScriptNotice.value = _myGuildHomeBasic.GetNotice();
		
		_objectIntroductIssue.SetActive(GuildManager.GetGuildMyInfoPlayerPrefs().IsChangeIntroduct(_myGuildHomeBasic.GetIntroduction()));
		_objectNoticeIssue.SetActive(GuildManager.GetGuildMyInfoPlayerPrefs().IsChangeNotice(_myGuildHomeBasic.GetNotice()));
		
		_objectGuildBaseInfoView.SendMessage("SetGuildBaseInfo", _myGuildHomeBasic);
		// Passes true for every position other than master.
		_objectGuildBaseInfoView.SendMessage("ShowAdmissionType", _myBasic.GetMemberType() != GuildMemberPosition.GMP_MASTER);
		
		_objectGuildButtons.SendMessage("SetMemberPositionByHomeBasic", _myGuildHomeBasic);
		
		SetSubscriptionButton(_myGuildHomeBasic.GetAdmissionType());
		CheckRecive();
		
		// The format puts the localized label first: 12 members at a level whose maximum is 20
		// reads as the label followed by 12/20.
		_labelGuildMemberCount.text = string.Format("{2} {0}/{1}", 
						_myGuildHomeBasic.GetMemberBasicList().Count, 
						GuildInfoData.GetGuildMaxMemberCountByLevel(_myGuildHomeBasic.GetLevel()),
						LocalTextData.GetLocalText(1117));
		
		_objectGuildMemberList.SetActive(true);
		_objectGuildMemberList.SendMessage("SetMemberGridList", _myGuildHomeBasic);
		
		// DelaySort runs one frame later, after the texts assigned above.
		StartCoroutine("DelaySort");
	}
	
	/// <summary>
	/// Waits a single frame, then asks both title objects to Sort.
	/// </summary>
	IEnumerator DelaySort()
	{
		yield return null;
		_sortIntroductTitle.SendMessage("Sort");
		_sortNoticeTitle.SendMessage("Sort");
	}
	
	/// <summary>
	/// Filters the typed introduction through CheckChatText. An empty result is cleared and shows
	/// localized placeholder text instead, then the dirty state is recomputed.
	/// </summary>
	public void OnChangeIntroduct()
	{
		_inputScriptIntroduct.value = LocalTextData.CheckChatText(_inputScriptIntroduct.value);
		if(string.IsNullOrEmpty(_inputScriptIntroduct.value) == true)
		{
			_inputScriptIntroduct.value = string.Empty;
			_inputScriptIntroduct.defaultText = LocalTextData.GetLocalText(1174);
		}
		SaveGuildInfoMod();
	}
	
	/// <summary>
	/// Works like OnChangeIntroduct but for the notice, with its own placeholder text.
	/// </summary>
	public void OnChangeNotice()
	{
		_inputScriptNotice.value = LocalTextData.CheckChatText(_inputScriptNotice.value);
		if(string.IsNullOrEmpty(_inputScriptNotice.value) == true)
		{
			_inputScriptNotice.value = string.Empty;
            _inputScriptNotice.defaultText = LocalTextData.GetLocalText (1139);
		}
		SaveGuildInfoMod();
	}
	
	
	/// <summary>
	/// Syncs the admission toggle on the buttons object with the given type.
	/// </summary>
	private void SetSubscriptionButton(GuildAdmissionType _type)
	{
		_objectGuildButtons.SendMessage("CheckAdmissionType", _type);
	}
	
	/// <summary>
	/// Maps the flag to Freedom or Acceptance and sends GuildTypeChange only when that differs from
	/// the guild's current type, so picking the current type sends nothing.
	/// </summary>
	private void SelectedGuildAdmission(bool _isFree)
	{
		if(_isFree)
		{
			_admissionType = GuildAdmissionType.Freedom;
		}
		else
		{
			_admissionType = GuildAdmissionType.Acceptance;
		}
		
		if( _admissionType != _myGuildHomeBasic.GetAdmissionType() )
		{
			WebServerModule.instance.Request(new GuildTypeChange((int)_admissionType, null));
		}
	}
	
	/// <summary>
	/// Rebuilds _changType from scratch on each call: introduction only gives CHANGE_INTRODUCT,
	/// notice only gives CHANGE_NOTICE, both give CHANG_ALL, neither gives NONE. Any difference
	/// turns editing mode on and sets GuildManager's change flag; no difference turns both off.
	/// </summary>
	private void SaveGuildInfoMod()
	{
		_changType = ChangTextType.NONE;
		if( _myGuildHomeBasic.GetIntroduction() != _inputScriptIntroduct.value)
		{
			GameUtil.Log("_myGuildHomeBasic.GetIntroduction"+_myGuildHomeBasic.GetIntroduction()+"   .. "+ _inputScriptIntroduct.value);
			_changType = ChangTextType.CHANGE_INTRODUCT;
		}
		
		if( _myGuildHomeBasic.GetNotice() != _inputScriptNotice.value)
		{
			GameUtil.Log("_myGuildHomeBasic.GetNotice"+_myGuildHomeBasic.GetNotice()+"   .. "+ _inputScriptNotice.value);
			if( _changType == ChangTextType.NONE )
			{
				_changType = ChangTextType.CHANGE_NOTICE;
			}
			else
			{
				_changType = ChangTextType.CHANG_ALL;
			}
		}
		
		_objectGuildButtons.SendMessage("SetChangeEditingMode", _changType != ChangTextType.NONE);
		GuildManager.SetChangeGuildInfo(_changType != ChangTextType.NONE );
		
	}
	
	/// <summary>
	/// Encodes line breaks as &lt;En&gt; before checking, so each break counts as four characters:
	/// "ab\ncd" becomes "ab&lt;En&gt;cd", length 8. The introduction is checked first for over 30
	/// characters and then for blank content, then the notice for over 60 and blank. The first
	/// failure shows a message and no request is sent.
	/// </summary>
	public void OnClickSaveInfo()
	{
		string _stringNotice = _inputScriptNotice.value.Replace("\n", "<En>").Replace(System.Environment.NewLine, "<En>");
		string _stringIntroduct = _inputScriptIntroduct.value.Replace("\n", "<En>").Replace(System.Environment.NewLine, "<En>");
			
		if(_stringIntroduct.Length > 30)
		{
		    if (FindObjectManager.instance != null)
			 FindObjectManager.instance.SetMessageBox( new MessageBoxData(LocalTextData.GetLocalText(3021), null, MsgBoxType.MSG_SHADOW_OK ,0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return;
		}
		
		if(ChatInfoData.IsStringBlackSpace(_stringIntroduct) == true)
		{
			if (FindObjectManager.instance != null)
			FindObjectManager.instance.SetMessageBox( new MessageBoxData(ChatInfoData.Data._localTextBlackSpace, null, MsgBoxType.MSG_BASE ,0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return;
		}
		
		
		if(_stringNotice.Length > 60)
		{
		    if (FindObjectManager.instance != null)
			 FindObjectManager.instance.SetMessageBox( new MessageBoxData(LocalTextData.GetLocalText(3022), null, MsgBoxType.MSG_SHADOW_OK ,0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return;
		}
		
		if(ChatInfoData.IsStringBlackSpace(_stringNotice) == true)
		{
			if (FindObjectManager.instance != null)
			FindObjectManager.instance.SetMessageBox( new MessageBoxData(ChatInfoData.Data._localTextBlackSpace, null, MsgBoxType.MSG_BASE ,0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return;
		}
		
		// The server gets the encoded strings, while the reply handler stores the raw input values
		// locally.
		WebServerModule.instance.Request(new GuildInfoChange(_stringNotice, _stringIntroduct, RequestGuildInfoChangeResult));
	}

	/// <summary>
	/// Writes the raw inputs into the cached home data and posts one system board entry per changed
	/// text according to _changType. It then calls SaveGuildInfoMod, which now finds no difference
	/// and leaves editing mode.
	/// </summary>
	private void RequestGuildInfoChangeResult()
	{
		_myGuildHomeBasic.SetIntroduction(_inputScriptIntroduct.value);
		_myGuildHomeBasic.SetNotice(_inputScriptNotice.value);
		
		switch (_changType)
		{
		case ChangTextType.NONE:
			{
				
			}
			break;
		case ChangTextType.CHANGE_INTRODUCT:
			{
				OnRequestChangeIntroductSystemMent();
			}
			break;
		case ChangTextType.CHANGE_NOTICE:
			{
				OnRequestChangeNoticeSystemMent();
			}
			break;
		case ChangTextType.CHANG_ALL:
			{
				OnRequestChangeIntroductSystemMent();
				OnRequestChangeNoticeSystemMent();
			}
			break;
		}
		
		SaveGuildInfoMod();
	}
	
	/// <summary>
	/// Posts a system board entry for this guild marking an introduction change; the reply is
	/// ignored.
	/// </summary>
	private void OnRequestChangeIntroductSystemMent()
	{
		BoardWriteSystemMentData data = new BoardWriteSystemMentData(19,_myGuildHomeBasic.GetGuildIndex(),0,string.Empty,0, BoardWriteSystemMentType.CHANGE_GUILD_INTRODUCT);
		WebServerModule.instance.Request(new BoardWriteSystemMentRequest(data, null));
	}
	
	/// <summary>
	/// Posts the matching system board entry for a notice change; the reply is ignored.
	/// </summary>
	private void OnRequestChangeNoticeSystemMent()
	{
		BoardWriteSystemMentData data = new BoardWriteSystemMentData(19,_myGuildHomeBasic.GetGuildIndex(),0,string.Empty,0,BoardWriteSystemMentType.CHANGE_GUILD_NOTICE);
		WebServerModule.instance.Request(new BoardWriteSystemMentRequest(data, null));
	}
	
	/// <summary>
	/// Restores the inputs and admission toggle from the cached home data, then recomputes the
	/// dirty state, which turns editing mode off.
	/// </summary>
	public void OnClickCancelInfo()
	{
		_inputScriptIntroduct.value = _myGuildHomeBasic.GetIntroduction();
		_inputScriptNotice.value = _myGuildHomeBasic.GetNotice();
		SetSubscriptionButton(_myGuildHomeBasic.GetAdmissionType());
		
		SaveGuildInfoMod();
	}
	
	/// <summary>
	/// Hands this object and the home data to the guild window for the member management modal.
	/// </summary>
	public void OnClickManagement()
	{
		_objectGuildWindow.SendMessage("OpenGuildManagerModal", new GuildMemberManagerWindowData(this.gameObject, _myGuildHomeBasic));
	}
	
	private enum MyGuildMsgType
	{
		NONE,
		SECESSION,
		MCMT_RESERVATION_SECESSION
	}
	
	/// <summary>
	/// Remembers which yes/no prompt this object opened last so OnMsgOk sends the matching request.
	/// </summary>
	private MyGuildMsgType _msgType = MyGuildMsgType.NONE;
	
	/// <summary>
	/// Leaving depends on position. A master with other members is sent to the master change modal.
	/// A sole master confirms leaving when house state is 0, and otherwise cancels the pending
	/// reservation. Members and sub-masters confirm when the state is NONE or RESERVATION_EXPELLED,
	/// and cancel the reservation for either leave-reservation state; other states do nothing. A
	/// waiting applicant gets a message, the guild state is reset and the window reloads.
	/// </summary>
	public void OnClickSecession()
	{
		if( _myBasic.GetMemberType() == GuildMemberPosition.GMP_MASTER )
		{
			// Counts members from a fresh GetMyGuildHomeInfo call rather than from the cached home
			// data.
			if( 1 < GuildManager.GetMyGuildHomeInfo().GetMemberBasicList().Count )
			{
				_objectGuildWindow.SendMessage("OpenGuildMasterChangeModal");
			}
			else
			{
				if( _myBasic.GetUserHouseState() == 0 )
				{
					_msgType = MyGuildMsgType.SECESSION;
					if (FindObjectManager.instance != null)
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1162),gameObject, MsgBoxType.MSG_YESNO,0f,1090, 1693));
				}
				else
				{
					CancelResrvationLeave();
				}
			}
		}
		else if( _myBasic.GetMemberType() == GuildMemberPosition.GMP_SUB_MASTER || _myBasic.GetMemberType() == GuildMemberPosition.GMP_MEMBER)
		{
			switch((GuildMemberHouseState)_myBasic.GetUserHouseState())
			{
			case GuildMemberHouseState.NONE:
			case GuildMemberHouseState.RESERVATION_EXPELLED:
				{
					_msgType = MyGuildMsgType.SECESSION;
					if (FindObjectManager.instance != null)
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(string.Format("[{0}]{1}", _myGuildHomeBasic.GetName(), LocalTextData.GetLocalText(1319)),
																					gameObject, MsgBoxType.MSG_YESNO,0f,1090, 1693));
				}
				break;
			case GuildMemberHouseState.RESERVATION_LEAVE:
			case GuildMemberHouseState.RESERVATION_EXPELLED_AND_LEAVE:
				{
					CancelResrvationLeave();
				}
				break;
			}
		}
		else if( _myBasic.GetMemberType() == GuildMemberPosition.GMP_WAITING )
		{
			if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox( new MessageBoxData(LocalTextData.GetLocalText(1163), null, MsgBoxType.MSG_BASE ,0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			GuildManager.InitGuild();
			_objectGuildWindow.SendMessage("GetGuildInfo");
		}
	}
	
	/// <summary>
	/// Sets the prompt type before opening the box, and does nothing when no FindObjectManager
	/// instance exists.
	/// </summary>
	void ReservationSecession()
	{
		if(FindObjectManager.instance)
		{
			_msgType = MyGuildMsgType.MCMT_RESERVATION_SECESSION;
			FindObjectManager.instance.SetMessageBox( new MessageBoxData(LocalTextData.GetLocalText(2950), gameObject, MsgBoxType.MSG_YESNO ,0f, 2951, 1145));
		}	
	}
	
	
	/// <summary>
	/// Sends the leave or leave-reservation request matching the last prompt, then clears _msgType
	/// so a repeated Ok sends nothing.
	/// </summary>
	void OnMsgOk()
	{
		if( _msgType == MyGuildMsgType.SECESSION )
		{
			WebServerModule.instance.Request(new GuildLeave(gameObject, LeaveResultOk));
		}
		else if( _msgType == MyGuildMsgType.MCMT_RESERVATION_SECESSION )
		{
			WebServerModule.instance.Request(new GuildReservationLeaveRequest(_myBasic, OnCompleteReservationSecession));
		}
		
		_msgType = MyGuildMsgType.NONE;
	}
	
	void OnMsgX()
	{
		_msgType = MyGuildMsgType.NONE;
	}
	
	/// <summary>
	/// After leaving, the guild window reloads its guild information.
	/// </summary>
	void LeaveResultOk()
	{
		_objectGuildWindow.SendMessage("GetGuildInfo");
	}
	
	void OnCompleteReservationSecession()
	{
		UpdateMyGuildInfo();
	}
	
	
	/// <summary>
	/// Cancels the user's leave reservation and refreshes the panel on success.
	/// </summary>
	private void CancelResrvationLeave()
	{
		WebServerModule.instance.Request(new GuildReservationLeaveCancelRequest(_myBasic, OnCompleteCancelReservation));
	}
	
	private void OnCompleteCancelReservation()
	{
		UpdateMyGuildInfo();
	}
	
	/// <summary>
	/// Requires attendance dated today; otherwise a message is shown. If the reward date is also
	/// today, a message explains why no reward is given, with a separate text when the join date is
	/// today too. Only when attendance is today and the reward date is not does it request the
	/// reward, refreshing the panel afterwards.
	/// </summary>
	public void OnClickReward()
	{
		if( _myBasic.GetAttendance() == GlobalDateManager.GetTodayDate() )
		{
			if( _myBasic.GetRewardDay() == GlobalDateManager.GetTodayDate() )
			{
				GameUtil.Log("OnClickReward"+ _myBasic.GetJoinDay()+" "+GlobalDateManager.GetTodayDate());
				if( _myBasic.GetJoinDay() == GlobalDateManager.GetTodayDate() )
				{
					//금일 가입시 보상은 내일부터 처리
					if (FindObjectManager.instance != null)
						FindObjectManager.instance.SetMessageBox( new MessageBoxData(LocalTextData.GetLocalText(3009), null, MsgBoxType.MSG_BASE ,0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				else
				{
					if (FindObjectManager.instance != null)
						FindObjectManager.instance.SetMessageBox( new MessageBoxData(LocalTextData.GetLocalText(2958), null, MsgBoxType.MSG_BASE ,0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
			}
			else
			{
				WebServerModule.instance.Request(new GuildTodayReward(UpdateMyGuildInfo));
			}
		}
		else
		{
			if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox( new MessageBoxData(LocalTextData.GetLocalText(1179), null, MsgBoxType.MSG_BASE ,0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}
	
	/// <summary>
	/// Shows today's attendance count with its localized suffix and passes the user's entry to the
	/// attendance view.
	/// </summary>
	private void CheckRecive()
	{
		_labelTodayCount.text = string.Format("{0} {1}", _myGuildHomeBasic.GetAttendanceTodayCount(),LocalTextData.GetLocalText(27));
		_objectAttendanceInfo.SendMessage("UpdateAttendanceInfo", _myBasic);
	}
	
	/// <summary>
	/// Refreshes attendance right away, then refetches the owner guild info and rebuilds the panel.
	/// </summary>
	private void TodayRewardReciveCheck()
	{
		CheckRecive();
		WebServerModule.instance.Request(new OwnerGuildInfoRequest(UpdateMyGuildInfo));
	}
	
	
	/// <summary>
	/// Activates the guild window before messaging it, passing the given member as old master, the
	/// local user as new master, and this object.
	/// </summary>
	private void OpenDismission(GuildMemberBasic _data)
	{
		_objectGuildWindow.SetActive(true);
		_objectGuildWindow.SendMessage("OpenGuildMasterDismissionModal",new GuildDismissionData(_data, _myBasic, this.gameObject));
	}
	
	
	/// <summary>
	/// On success, the guild window reloads rather than this panel refreshing itself.
	/// </summary>
	private void ChangeMasterByDismission(GuildDismissionData _data)
	{
		WebServerModule.instance.Request(new GuildUnmakeMaster(_data, OnCompleteDismission));
	}
	
	private void OnCompleteDismission()
	{
		_objectGuildWindow.SendMessage("GetGuildInfo");
	}
	
	/// <summary>
	/// Only a master of a loaded guild can proceed; every failed guard returns silently. If
	/// IsAbleLevelUp is false, a message is shown instead of a request.
	/// </summary>
	public void OnClickGuildLevelUp()
	{
		if (_myBasic == null)
		{
			return;
		}
		
		if (_myBasic.GetMemberType() != GuildMemberPosition.GMP_MASTER)
		{
			return;
		}
		
		if (_myGuildHomeBasic == null)
		{
			return;
		}
		
		if (_myGuildHomeBasic.IsAbleLevelUp())
		{
			WebServerModule.instance.Request(new GuildLevelUpRequest(UpdateMyGuildInfo));
		}
		else
		{
			if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(3097), 
																			null, MsgBoxType.MSG_SHADOW_OK ,
																			0f,
																			MsgCommandType.MCT_NONE, 
																			string.Empty, 
																			string.Empty, "GUI1*textbar_char1"));
		}
	}
}
