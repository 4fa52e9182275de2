/*
 * Drives a window that shows one party raid party: dungeon title, icon and level, party name,
 * reward boxes, progress, a countdown and a row of member slots, plus join, leave, ban, advertise
 * and battle-entry actions. Most private methods are reached by name, through SendMessage or
 * request callbacks, because nothing in this class calls SetData, SetPartyInvenBasic,
 * AddMemberInfo or ClearMemberInfoList. SetData requests the party data, and its callback fills
 * the header from _partyInvenBasic, restarts the countdown and then requests the member list. The
 * member-list callback fills the slots and configures the button container. Both callbacks read
 * _partyInvenBasic and _memberInfoList, so these must be filled before the callbacks run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class PartyRaidPartyInfoWindow : MonoBehaviour
{
	public GameObject	_objectWaveInfo			= null;
	public GameObject	_objectButtonContainer	= null;
	public GameObject	_objectTitle			= null;
	public GameObject	_objectDungeonIcon		= null;
	public GameObject	_objectDungeonLevel		= null;
	public GameObject	_objectLockIcon			= null;
	public GameObject	_objectPartyName		= null;
	public GameObject	_objectPartyNameSort	= null;
	public UIProgressBar _uiProgressBar			= null;
	public GameObject	_objectProgressRate		= null;
	public GameObject	_objectDamageTooltip	= null;
	public GameObject	_objectRemainTime		= null;
	public Transform	_transformMemberItemParent	= null;
	public UIPanel		_uiPanel				= null;
	public Transform	_transformSuccessRewardIcon	= null;
	public Transform	_transformFailRewardIcon	= null;
	/// <summary>
	/// Vertical spacing between member slots; slot i sits at y = i * _gap, so a gap of -60 puts
	/// slot 2 at -120.
	/// </summary>
	public float		_gap;
	public GameObject   _objectSpecialBlack     = null;

	private WindowDepth    _windowDepth              = null;
	private GameObject	   _objectSuccessRewardIcon	 = null;
	private GameObject	   _objectFailRewardIcon	 = null;
	private PartyInvenBasic	_partyInvenBasic		 = null;
	private PartyRaidBattleBasic _partyRaidBattleBasic = null;
	private PartyRaidBattleLevelBasic _partyRaidBattleLevelBasic = null;
	private PartyInfoWindowMsgType _windowMsgType = PartyInfoWindowMsgType.PIWMT_NONE;

	/// <summary>
	/// Panel depth for ordinary window types; the WindowDepth component gets ten times this value.
	/// </summary>
	public int _normalDepth = 10;
	/// <summary>
	/// Panel depth for advertise and invite windows, which also show the _objectSpecialBlack
	/// overlay.
	/// </summary>
	public int _specialDepth = 60;
	
	/// <summary>
	/// Reused buffer returned by GetRelayTargetIndexList; each call clears and refills the same
	/// list instance.
	/// </summary>
	private List<uint> _relayTargetIndexList = new List<uint>();
	private List<GameObject>	_memberInfoItemList = new List<GameObject>();
	private List<PartyRaidMemberInfo> _memberInfoList = new List<PartyRaidMemberInfo>();
	
	private PartyInfoWindowType _currentWindowType = PartyInfoWindowType.PIWT_JOIN_BEFORE;

	/// <summary>
	/// Builds the pool of slot items once, one per maximum party size, and registers this window as
	/// their event trigger. It also creates the two reward icons under their anchors and caches
	/// WindowDepth, which SetPanelDepth writes to.
	/// </summary>
	void Awake()
    {
        int maxMemberCount = PartyRaidData.GetMaxMemberCount();
        for (int i = 0; i < maxMemberCount; ++i)
        {
            var go = Instantiate(Resources.Load("Prefabs/PartyRaid/PartyRaidMemberInfoItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            Transform tr = go.transform;
            tr.parent = _transformMemberItemParent;
            tr.localScale = Vector3.one;
            tr.localPosition = new Vector3(0.0f, i * _gap, 0.0f);

            go.SendMessage("SetEventTrigger", base.gameObject);
            _memberInfoItemList.Add(go);
        }

        Transform tr_child = null;

        _objectSuccessRewardIcon = Instantiate(Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
        tr_child                 = _objectSuccessRewardIcon.transform;
        tr_child.parent          = _transformSuccessRewardIcon;
        tr_child.localScale      = Vector3.one;
        tr_child.localPosition   = Vector3.zero;

        _objectFailRewardIcon	 = Instantiate(Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
        tr_child                 = _objectFailRewardIcon.transform;
        tr_child.parent          = _transformFailRewardIcon;
        tr_child.localScale      = Vector3.one;
        tr_child.localPosition   = Vector3.zero;

        _windowDepth        = GameUtil.GetSafeComponent<WindowDepth>(base.gameObject);
	}
	
	/// <summary>
	/// Resets state so the next opening starts as a plain join-before window with no pending leave
	/// confirmation, no running countdown and every slot hidden.
	/// </summary>
	void OnDisable()
    {
		_windowMsgType		  = PartyInfoWindowMsgType.PIWMT_NONE;
		_currentWindowType	  = PartyInfoWindowType.PIWT_JOIN_BEFORE;

		// Uses the string form because the countdown is started by name, and Unity's string-based
		// stop only affects coroutines started that way.
		StopCoroutine("ProcessRemainTime");

		for (int i = 0, iMax = _memberInfoItemList.Count; i < iMax; ++i)
        {
			_memberInfoItemList[i].SetActive(false);
		}
	}

	private void OnBattleEnter()
    {
		WebServerModule.instance.Request(new PartyRaidBattleEnterRequest(_partyInvenBasic, gameObject, OnCompleteBattleEnter));
	}

	/// <summary>
	/// The background map index is set first because LoadBattleViewScene, run after the fade-in,
	/// reads it back to choose the scene's map path.
	/// </summary>
	private void OnCompleteBattleEnter()
    {
		BattlePlayManager.SetBackgroundMapIndex(_partyRaidBattleBasic._battleMapIndex);
		BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_PARTY_RAID, true);
		BattlePlayManager.SetPlayDataByPartyRaid(_partyInvenBasic);
		BattlePlayManager.StartBattle();
		BlackScene.instance.SetFadeIn(LoadBattleViewScene);
	}

	/// <summary>
	/// Maps the server's result code to a text index. Codes that are not listed leave it at 0, and
	/// then no message is shown.
	/// </summary>
	private void OnFailedBattleEnter(int _resultType)
    {
		if (FindObjectManager.instance)
        {
			int textIndex = 0;
			GameObject msgObject = null;
			switch((PartyRaidBattleEnterRequestResult)_resultType)
            {
			    case PartyRaidBattleEnterRequestResult.PRBER_INVALID_PARTY:
			        textIndex = 6570;
			        break;
			    case PartyRaidBattleEnterRequestResult.PRBER_ALREADY_COMPLETE:
			        textIndex = 6574;
			        break;
			    case PartyRaidBattleEnterRequestResult.PRBER_NOT_JOIN_PARTY:
			        textIndex = 6671;
			        // Only this case passes the window as the message target. With the message
			        // type not set to leave, OnMsgOk then just hides the window.
			        msgObject = base.gameObject;
			        break;
			    case PartyRaidBattleEnterRequestResult.PRBER_ALREADY_PLAY:
			        textIndex = 6643;
			        break;
			    case PartyRaidBattleEnterRequestResult.PRBER_TIME_OUT:
			        textIndex = 6702;
			        break;
			    case PartyRaidBattleEnterRequestResult.PRBER_OTHER_USER_BATTLE:
			        textIndex = 6646;
			        break;
			    default:
			        break;
			}

			if(textIndex != 0)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(textIndex), msgObject, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty));
		}
	}

	/// <summary>
	/// The message type is set to leave only by OnClose. The leave request carries the current
	/// party index and the other members' indexes from the last member list.
	/// </summary>
	private void OnMsgOk()
    {
		if (_windowMsgType == PartyInfoWindowMsgType.PIWMT_LEAVE)
        {
			WebServerModule.instance.Request(new PartyRaidLeaveRequest(base.gameObject, PartyRaidManager.CurrentPartyIndex, GetRelayTargetIndexList(), OnCompletePartyLeaveRequest));
		}
        else
        {
			base.gameObject.SetActive(false);
		}
	}

    private void OnMsgX()
    {
    }

	private void LoadBattleViewScene()
    {
        GameUtil.Log(" LoadBattleViewScene LevelType.LT_BATTLE_VIEW ");
        LoadingManager.LoadLevelAsync(LevelType.LT_BATTLE_VIEW, BackgroundMapData.GetUiMapPath(BattlePlayManager.GetBackgroundMapIndex()));
	}

	/// <summary>
	/// Lowers only the UIPanel depth before handing the party to the channel manager. The
	/// WindowDepth value and the overlay stay as SetPanelDepth left them.
	/// </summary>
	private void OnAdvertise()
    {
		if (_uiPanel == null)
        {
			return; 
		}
	
		_uiPanel.depth = _normalDepth;
		ChannelManager.instance.SetLinkItemByPartyRaidAdvertise(_partyInvenBasic);
	}

	private void OnJoinRequest(string _password)
    {
		if (_partyInvenBasic == null)
        {
			return;
		}

		if (!PartyRaidManager.CheckMonsterHorn(_partyInvenBasic))
        {
			if (FindObjectManager.instance)
            {
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6542), null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty));
			}
			return;
		}

		// The last argument is 1 when the window was opened as an invite and 0 otherwise.
		WebServerModule.instance.Request(new PartyRaidJoinRequest(base.gameObject, _partyInvenBasic, _password, (_currentWindowType == PartyInfoWindowType.PIWT_INVITE)?(1):(0), OnCompleteJoinRequest));
	}

	private void OnCompleteJoinRequest()
    {
		if (_partyInvenBasic == null)
        {
			return;
		}

		// Invite and advertise windows close after a successful join. Other types switch to the
		// team view and request the party data again, which rebuilds the whole window.
		if (_currentWindowType == PartyInfoWindowType.PIWT_INVITE || _currentWindowType == PartyInfoWindowType.PIWT_ADVERTISE)
        {
			if (FindObjectManager.instance)
            {
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6640), null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty));
			}

			OnClose();
		}
        else
        {
			// SetPanelDepth runs inside SetWindowType, so the panel returns to normal depth and
			// the overlay is hidden.
			SetWindowType((byte)PartyInfoWindowType.PIWT_TEAM);
			PartyInfoRequest(_partyInvenBasic.Index);
		}
	}

	private void OnBanMember(uint _banOwnerIndex)
    {
		if (_partyInvenBasic == null)
        {
			return;
		}

		WebServerModule.instance.Request(new PartyRaidBanRequest(_partyInvenBasic.Index, _banOwnerIndex, base.gameObject, OnCompleteBanRequest));
	}

	/// <summary>
	/// Reloads only the member list, not the party header, after a member is banned.
	/// </summary>
	private void OnCompleteBanRequest()
    {
		RefreshMemberInfo();
	}

	private void OnCutLineDamageTooltip()
    {
		if (_partyInvenBasic == null)
        {
			return;
		}

		if (_objectDamageTooltip != null)
        {
			_objectDamageTooltip.SetActive(true);
			_objectDamageTooltip.SendMessage("SetInfo", _partyRaidBattleLevelBasic._rewardCutLineDamage);
		}
	}

	/// <summary>
	/// Both messages go to this same GameObject, so another component on it must handle them.
	/// </summary>
	private void OnUserInfo(uint _ownerIndex)
    {
		if (_ownerIndex == UserDataManager.UserData.GetUserIndex())
        {
			base.gameObject.SendMessage("OpenMyInfoCard");
		}
        else
        {
			base.gameObject.SendMessage("ShowPlayerInfoCard", _ownerIndex);
		}
	}

	private void OnFailedRequestClose()
    {
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// The leave confirmation appears only for an attack-before window showing the party the user
	/// is currently in. Any other case hides the window at once.
	/// </summary>
	private void OnClose()
    {
		if (_currentWindowType == PartyInfoWindowType.PIWT_ATTACK_BEFORE && _partyInvenBasic.Index == PartyRaidManager.CurrentPartyIndex && FindObjectManager.instance)
        {
			_windowMsgType = PartyInfoWindowMsgType.PIWMT_LEAVE;
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6696), base.gameObject, MsgBoxType.MSG_YESNO, 0, 2170, 1693));
		}
        else
        {
			base.gameObject.SetActive(false);
		}
	}

	private void OnCompletePartyLeaveRequest()
    {
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Linear search of the last loaded member list; an empty list gives false.
	/// </summary>
	private bool IsPartyMember()
    {	
		for (int i = 0, iMax = _memberInfoList.Count; i < iMax; ++i)
        {
			if (_memberInfoList[i]._ownerIndex == UserDataManager.UserData.GetUserIndex())
            {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Reloads the member list only if the user was a member in the last list. The list is cleared
	/// first so the reloaded entries are not appended to the old ones.
	/// </summary>
	private void OnBanAlarm()
    {
		if (IsPartyMember())
        {
			_memberInfoList.Clear();
			WebServerModule.instance.Request(new PartyRaidUserDataListRequest(_partyInvenBasic, base.gameObject, OnCompleteBanCheck));
		}
	}

	/// <summary>
	/// Runs the normal member-list update first, so the membership check below sees the reloaded
	/// list.
	/// </summary>
	private void OnCompleteBanCheck()
    {
		OnCompleteUserDataRequest();

		if (!IsPartyMember())
        {
			PartyRaidManager.ExitCurrentParty(_partyInvenBasic.Index);
			if (FindObjectManager.instance)
            {
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6671), base.gameObject , MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty));
			}
		}
	}

	/// <summary>
	/// Takes an int so callers can pass the enum through SendMessage or as a cast byte. The depth
	/// is updated at once.
	/// </summary>
	private void SetWindowType(int _windowType)
    {
		_currentWindowType = (PartyInfoWindowType)_windowType;
		SetPanelDepth();
	}

	private void SetData(uint _partyIndex)
    {
		PartyInfoRequest(_partyIndex);
	}

	/// <summary>
	/// For example, an invite window sets the panel depth to 60 and the WindowDepth value to 600,
	/// while the default case sets 10 and 100. When _uiPanel is set, _windowDepth and
	/// _objectSpecialBlack must be set too.
	/// </summary>
	private void SetPanelDepth()
    {
		if (_uiPanel != null)
        {
			switch (_currentWindowType)
            {
			    case PartyInfoWindowType.PIWT_ADVERTISE:
			    case PartyInfoWindowType.PIWT_INVITE:
			        _uiPanel.depth = _specialDepth;
			        _windowDepth._penelDepth = (_specialDepth * 10);
                    _objectSpecialBlack.SetActive(true);
			        break;
			    default:
			        _uiPanel.depth = _normalDepth;
			        _windowDepth._penelDepth = (_normalDepth * 10);
                    _objectSpecialBlack.SetActive(false);
			        break;
			}
		}
	}

	private void PartyInfoRequest(uint _partyIndex)
    {
		WebServerModule.instance.Request(new PartyRaidDataRequest(_partyIndex, base.gameObject, OnCompletePartyInfoRequest));
	}


	/// <summary>
	/// SetPartyData must run before SetRewardIcon, which reads the level data it loads. The
	/// countdown restarts so it reads the new RemainTime, and the member request comes last.
	/// </summary>
	private void OnCompletePartyInfoRequest()
    {
		SetPartyData();
		SetDungeonInfo();
		SetPartyName();
		SetRewardIcon();
		SetProgressBar();

		StopCoroutine("ProcessRemainTime");
		StartCoroutine("ProcessRemainTime");

		MemberInfoRequest();
	}

	/// <summary>
	/// Clears the list before the request so that entries added during the reply replace the old
	/// ones instead of joining them.
	/// </summary>
	private void MemberInfoRequest()
    {
		_memberInfoList.Clear();
		WebServerModule.instance.Request(new PartyRaidUserDataListRequest(_partyInvenBasic, base.gameObject, OnCompleteUserDataRequest));
	}

	private void OnCompleteUserDataRequest()
    {
		// A pending relay type is sent to every member except the user, then reset to CRT_MAX so
		// it goes out only once.
		if (PartyRaidManager.CurrentRelayType != ChannelRelayType.CRT_MAX)
        {
			List<uint> relayTargetIndexList = GetRelayTargetIndexList();
			for (int i = 0, iMax = relayTargetIndexList.Count; i < iMax; ++i)
            {
				ChannelManager.instance.SendRelay(PartyRaidManager.CurrentRelayType, relayTargetIndexList[i]);
			}
			PartyRaidManager.CurrentRelayType = ChannelRelayType.CRT_MAX;
		}

		// Only slots up to the party's MaxMemberCount are shown and reset to empty. Slots above
		// that are hidden.
		for (int i = 0, iMax = _memberInfoItemList.Count; i < iMax; ++i)
        {
			_memberInfoItemList[i].SetActive(_partyInvenBasic.MaxMemberCount >= (i + 1));
			if (_partyInvenBasic.MaxMemberCount >= (i + 1))
            {
				_memberInfoItemList[i].SendMessage("SetEmpty");
			}
		}

		bool isMember = false;
		bool isMeleader = false;
		uint myOwnerIndex = UserDataManager.UserData.GetUserIndex();
		// The user counts as leader only if their own entry carries the leader flag. The loop
		// stops as soon as that entry is found.
		for (int i = 0, iMax = _memberInfoList.Count; i < iMax; ++i)
        {
			if (_memberInfoList[i]._ownerIndex == myOwnerIndex)
            {
				isMember = true;
				if (_memberInfoList[i]._isPartyLeader)
                {
					isMeleader = true;
					break;
				}
			}
		}

		for (int i = 0, iMax = _memberInfoList.Count; i < iMax; ++i)
        {
			// Slot numbers are 1-based. Entries at 0, below 0 or above the party's maximum have no
			// visible slot and are skipped.
			if (_memberInfoList[i]._slotNumber <= 0 || _memberInfoList[i]._slotNumber > _partyInvenBasic.MaxMemberCount)
            {
				continue;
			}

			bool isBan = false;
			if (isMeleader)
            {
				// A leader gets a ban button only on members who are not playing and who are not
				// the leader.
				isBan = (!_memberInfoList[i]._isPlay && _memberInfoList[i]._ownerIndex != UserDataManager.UserData.GetUserIndex());
			}

			_memberInfoItemList[_memberInfoList[i]._slotNumber - 1].SendMessage("SetData", _memberInfoList[i]);
			_memberInfoItemList[_memberInfoList[i]._slotNumber - 1].SendMessage("SetBanButton", isBan);
		}
		
		GameUtil.LogWarning("CurrentWindowType : " + _currentWindowType);
		
		_objectButtonContainer.SendMessage("SetPartyInvenBasic", _partyInvenBasic);
		// Party full means the loaded count has reached the maximum, so 4 members in a party of 4
		// counts as full. The last flag is true only for join type 1.
		_objectButtonContainer.SendMessage("SetButton", new PartyInfoWindowButtonData(_currentWindowType, (_memberInfoList.Count >= _partyInvenBasic.MaxMemberCount), isMember, (_partyInvenBasic.JoinType == 1)));
	}

	private void RefreshMemberInfo()
    {
		if (_partyInvenBasic == null)
        {
			return;
		}
		MemberInfoRequest();
	}

	private void ClearMemberInfoList()
    {
		_memberInfoList.Clear();
	}

	private void AddMemberInfo(PartyRaidMemberInfo _info)
    {
		_memberInfoList.Add(_info);
	}

	private void SetPartyInvenBasic(PartyInvenBasic _partyInvenBasic)
    {
		this._partyInvenBasic	= _partyInvenBasic;
	}

	/// <summary>
	/// Callers get the shared buffer, so a list held from an earlier call changes on the next call.
	/// </summary>
	private List<uint> GetRelayTargetIndexList()
    {
		_relayTargetIndexList.Clear();
		
		uint myOwnerIndex = UserDataManager.UserData.GetUserIndex();
		for (int i = 0, iMax = _memberInfoList.Count; i < iMax; ++i)
        {
			if (_memberInfoList[i]._ownerIndex == myOwnerIndex)
            {
				continue;
			}
			_relayTargetIndexList.Add(_memberInfoList[i]._ownerIndex);
		}

		return _relayTargetIndexList;
	}

	private void SetPartyData()
    {
		if (_partyInvenBasic == null)
        {
			return;
		}

		// If no battle data matches the dungeon index, the method returns early and
		// _partyRaidBattleLevelBasic keeps its earlier value.
		_partyRaidBattleBasic = PartyRaidData.GetPartyRaidBattleBasicByIndex(_partyInvenBasic.DungeonIndex);
		if (_partyRaidBattleBasic == null)
        {
			return;
		}

		_partyRaidBattleLevelBasic = _partyRaidBattleBasic.GetPartyRaidBattleLevelBasic(_partyInvenBasic.DungeonLevel);
	}

	private void SetDungeonInfo()
    {
		PartyRaidBattleBasic basic = PartyRaidData.GetPartyRaidBattleBasicByIndex(_partyInvenBasic.DungeonIndex);
		if (basic != null)
        {
			string dungeonLevelText = LocalTextData.GetLocalText(PartyRaidData.GetDungeonLevelTextCode(_partyInvenBasic.DungeonLevel));
			_objectTitle.SendMessage("SetText", basic._dungeonNameText);
			_objectDungeonIcon.SendMessage("ChangeSpriteByPath", basic._dungeonIconPath);
			_objectDungeonLevel.SendMessage("SetText", dungeonLevelText);
			_objectDungeonLevel.SendMessage("SetLevelColor", _partyInvenBasic.DungeonLevel);
		}
		// The wave info is updated even when no battle data matches the dungeon index.
		_objectWaveInfo.SendMessage("SetInfo", _partyInvenBasic);
	}

	private void SetPartyName()
    {
		// The lock icon shows for any join type other than 0.
		_objectLockIcon.SetActive(_partyInvenBasic.JoinType != 0);
		_objectPartyName.SendMessage("SetText", LocalTextData.GetLocalText(PartyRaidData.GetPartyNameTextCode(_partyInvenBasic.PartyNameCode)));
		_objectPartyNameSort.SendMessage("Sort");
	}

	private void SetProgressBar()
    {
		// ProgressRate is a percentage, so 45 fills the bar to 0.45 and shows the label "45%".
		_uiProgressBar.value = _partyInvenBasic.ProgressRate / 100.0f;
		_objectProgressRate.SendMessage("SetText", string.Format("{0}%", _partyInvenBasic.ProgressRate));
	}

	/// <summary>
	/// Both icons are hidden first. Each one is shown again only when its random box is found, with
	/// this window as its trigger target and the box's index as its unique index.
	/// </summary>
	private void SetRewardIcon()
    {
		_objectFailRewardIcon.SetActive(false);
		_objectSuccessRewardIcon.SetActive(false);

		RandomBoxBasic successBasic = RandomBoxData.GetRandomBoxBasic(_partyRaidBattleLevelBasic._successRandomBoxCode);
		if (successBasic == null)
        {
			_objectSuccessRewardIcon.SetActive(false);
		}
        else
        {
			_objectSuccessRewardIcon.SetActive(true);
			_objectSuccessRewardIcon.SendMessage("SetRandomBoxBasic", successBasic);
			_objectSuccessRewardIcon.SendMessage("SetEventTrigger", base.gameObject);
			_objectSuccessRewardIcon.SendMessage("SetUniqueIndex", (uint)successBasic._index);
		}

		RandomBoxBasic failBasic = RandomBoxData.GetRandomBoxBasic(_partyRaidBattleLevelBasic._failRandomBoxCode);
		if (failBasic == null)
        {
			_objectFailRewardIcon.SetActive(false);
		}
        else
        {
			_objectFailRewardIcon.SetActive(true);
			_objectFailRewardIcon.SendMessage("SetRandomBoxBasic", failBasic);
			_objectFailRewardIcon.SendMessage("SetEventTrigger", base.gameObject);
			_objectFailRewardIcon.SendMessage("SetUniqueIndex", (uint)failBasic._index);
		}
	}

	/// <summary>
	/// Opens the item viewer only when the index equals the success or fail box code of the current
	/// dungeon level.
	/// </summary>
	private void OnSelectTrigger(uint _index)
    {
		if (_partyInvenBasic == null)
        {
			return;
		}

		if (FindObjectManager.instance != null)
        {
			if ((_index == _partyRaidBattleLevelBasic._successRandomBoxCode) ||
				(_index == _partyRaidBattleLevelBasic._failRandomBoxCode))
            {
				FindObjectManager.instance.SetViewer(new ViewerCardInfo(ItemInvenType.MIT_RANDOMBOX, (int)_index, 1, 0, 0, null, null, "OnCompleteClose"));
			}
		}
	}

	/// <summary>
	/// Shows a fixed text when a reward state is set or no time remains. Otherwise it splits the
	/// remaining time into hours, minutes and seconds, clamping negatives to 0, and refreshes the
	/// label once per second until the counter reaches 0.
	/// </summary>
	private IEnumerator ProcessRemainTime()
    {
		int _sec		= 0;
		int _min		= 0;
		int _hour		= 0;
		StringBuilder _sb		= new StringBuilder();

		int _remainTime	= _partyInvenBasic.RemainTime;
		_objectRemainTime.SetActive(true);

		if (_partyInvenBasic.RewardState != 0 || _remainTime <= 0)
        {
			_objectRemainTime.SendMessage("SetText", LocalTextData.GetLocalText(6703));
			yield break;
		}
		else
        {
			_hour = GameUtil.GetRemainHour(_remainTime);
			if (_hour <= 0)
            {
				_hour = 0;
			}

			_min = GameUtil.GetRemainMin(_remainTime);
			if (_min <= 0)
            {
				_min = 0;
			}

			_sec = GameUtil.GetRemainSec(_remainTime);
			if (_sec <= 0)
            {
				_sec = 0;
			}
		}

		while (_remainTime > 0)
        {
			_sb.Length = 0;

			// Seconds are never displayed. Hours and minutes appear only when above 0, and when
			// both are 0 the label shows the text for the last minute instead.
			if (_hour > 0)
            {
                _sb.Append(_hour.ToString()).Append(LocalTextData.GetLocalText(10));
			}

			if (_min > 0)
            {
                _sb.Append(_min.ToString()).Append(LocalTextData.GetLocalText(9));
			}
            else if (_hour <= 0)
            {
                _sb.Append(LocalTextData.GetLocalText(1418));
			}

            _sb.Append(" ");
            _sb.Append(LocalTextData.GetLocalText(6597));
            _objectRemainTime.SendMessage("SetText", _sb.ToString());

            yield return new WaitForSeconds(1);

            // Borrows downward on each tick. With 1 hour, 0 minutes and 0 seconds, seconds become
            // -1, then 59, minutes become -1, then 59, and hours become 0.
            _remainTime--;
            _sec--;
            if (_sec < 0)
            {
                _sec += 60;
                _min--;
                if (_min < 0)
                {
                    _min += 60;
                    _hour--;
                }
            }
        }
	}
}
