/*
 * Hosts the review board window. It sets the titles and icon for the board's main code, wires the
 * tab buttons, hands the list data to the grid object and sends new posts. SetReviewWindow must
 * run first, because OnSelect, OnSubmit and SetTabButton read _reviewPostsData. The grid stays
 * inactive while the titles are built, and SetReviewPostsListData is sent only after it is
 * switched on. Rows send error prompts and writer ID clicks here by message, and tab presses
 * arrive as OnSelect.
 */
using UnityEngine;

//=========================================================
// 메인과 서브코드에 따라 발판, 돌파 등 구분해서 작성 
// 각각 게시판이 틀려 질 수 있음 
//=========================================================

public class ReviewWindow : MonoBehaviour {
	public GameObject _objectMsgBox;
    public GameObject _objectGird;
    public GameObject[] _objectTabTypeButton;
    public UILabel _labelMainTitle;
    public GameObject _objectIcon;
    public UILabel _labelTitle;
	public GameObject _objectReviewInfo;
    public UIInput _inputScript;
    public GameObject _objectSort;

	private ReviewPostsListData _reviewPostsData;
	
	/// <summary>
	/// Each tab button learns its array position, which becomes the tab type it passes to OnSelect.
	/// </summary>
	void Awake () {
		for (int i = 0; i < _objectTabTypeButton.Length; ++i) {
			_objectTabTypeButton[i].SendMessage("SetUniqueIndex", i);
			_objectTabTypeButton[i].SendMessage("SetObjectParent", this.gameObject);
		}
	}

	void OnEnable () {
		BackButtonManager.OpenWindow(this.gameObject);
	}

	/// <summary>
	/// The data is dropped on close and must be given again through SetReviewWindow.
	/// </summary>
	void OnDisable () {
		BackButtonManager.CloseWindow(this.gameObject);
		_reviewPostsData = null;
	}
	
	void SetReviewWindow(ReviewPostsListData _data) {
		_reviewPostsData = _data;
		
		_objectGird.SetActive(false);
		_objectIcon.SetActive(false);
		_objectReviewInfo.SetActive(false);
		
		string tempTitle = string.Empty;
		
		int tempMainCode = _reviewPostsData.GetMainCode();
		// The main code is read as a BattleModeType here, while the grid and list data compare the
		// same value against NetBoardType.
		switch((BattleModeType)tempMainCode)
		{
		case BattleModeType.BMT_CAMPAIGN:
			{
				_labelMainTitle.text = LocalTextData.GetLocalText(2127);

				CampaignModeBattleBasic tempBasic = CampaignModeData.Data((int)CampaignModeType.CMT_NORMAL).GetCampaignBattleBasicByIndex(_reviewPostsData.GetSubCode());
				if (tempBasic != null) {
					tempTitle = tempBasic.GetBattleStageName(StageLevelValue.SLV_LEVEL_MAX);
				}
			}
			break;
		case BattleModeType.BMT_RUNE:
			{
				_labelMainTitle.text = LocalTextData.GetLocalText(2127);

				SpecialModeBattleBasic tempBasic = SpecialModeData.GetBattleBasicByTypeAndIndex(SpecialModeType.SMT_RUNE, _reviewPostsData.GetSubCode());
				if (tempBasic != null) {
					tempTitle = tempBasic.GetBattleStageName(SpecialModeType.SMT_RUNE);
				}
			}
			break;
		case BattleModeType.BMT_GROTH:
			{
				_labelMainTitle.text = LocalTextData.GetLocalText(2127);
				// 아이콘이 없네 
				tempTitle = LocalTextData.GetLocalText(21180) + " ";
				SpecialModeBattleBasic tempBasic = SpecialModeData.GetBattleBasicByTypeAndIndex(SpecialModeType.SMT_GROWTH, _reviewPostsData.GetSubCode());
				if (tempBasic != null) {
					tempTitle = tempBasic.GetBattleStageName(SpecialModeType.SMT_GROWTH);
				}
			}
			break;
		case BattleModeType.BMT_LORD:
			{
				_labelMainTitle.text = LocalTextData.GetLocalText(1995);
				_objectReviewInfo.SetActive(true);
				// The '@' in the text is replaced by the guild board maximum count.
				_objectReviewInfo.SendMessage("SetText", LocalTextData.GetLocalText(3075).Replace("@", GuildInfoData.GetInfo()._guildBoardMaxCount.ToString()));
				
				// 마이길드 보드면 추가 정보 아이콘 이름 표기 
				GuildHomeBasic tempHomeBasic = GuildManager.GetMyGuildHomeInfo();
				// Without a guild home, the title stays empty and the icon stays hidden.
				if (tempHomeBasic != null) {
					GuildMarkBasic tempMarkBasic = GuildInfoData.GetGuildMarkBasicByIndex(tempHomeBasic.GetMark());
					_objectIcon.SetActive(true);
					_objectIcon.SendMessage("ChangeSpriteByPath", tempMarkBasic._markName);
                    tempTitle = tempHomeBasic.GetName();
				}		
			}
			break;
		case BattleModeType.BMT_DEVIL_CASTLE:
			{
				// This case and the world boss case leave _labelMainTitle with whatever text it
				// last held.
				DevilCastleModeBasic tempBasic = BattlePlayManager.GetDevilCastleModeBasic();
				if(tempBasic != null)
				{
					tempTitle = string.Format("{0} - {1}", LocalTextData.GetLocalText(3124), tempBasic._stageName);
				}
			}
			break;
        case BattleModeType.BMT_WORLD_BOSS:
            {
                WorldBossBasic tempBasic = BattlePlayManager.GetWorldBossBasic();
                if (tempBasic != null)
                {
                    tempTitle = tempBasic._entranceTitleText;
                }
            }
            break;
		default:
			// The remaining modes go through a nested switch. An unknown mode logs and returns,
			// leaving the grid hidden and the tabs and input untouched.
			switch ((BattleModeType)tempMainCode) {
			case BattleModeType.BMT_CHAR:
			{
				_labelMainTitle.text = LocalTextData.GetLocalText(2127);
				
				CharBasic tempCharBasic = CharInfoData.GetCharBasicByUniqueCode(_reviewPostsData.GetSubCode());
				if (tempCharBasic != null) {
					_objectIcon.SetActive(true);
					_objectIcon.SendMessage("ChangeSpriteByPath",tempCharBasic.GetCharDesignBasic(0)._uiIconImageName);
					tempTitle = tempCharBasic._name;
				}
			}		
			break;
				
			case BattleModeType.BMT_SUB:
			{
				_labelMainTitle.text = LocalTextData.GetLocalText(2127);
				
				CampaignModeBattleBasic tempBasic = CampaignModeData.Data((int)CampaignModeType.CMT_SUB).GetCampaignBattleBasicByIndex(_reviewPostsData.GetSubCode());
				if (tempBasic != null) {
					tempTitle = tempBasic.GetBattleStageName(StageLevelValue.SLV_LEVEL_MAX);
				}
			}
			break;
			case BattleModeType.BMT_RAID:
            {
                PartyInvenBasic partyInvenBasic = BattlePlayManager.GetPartyInvenBasic();
                if (partyInvenBasic != null)
                {
                    PartyRaidBattleBasic raidBasic = PartyRaidData.GetPartyRaidBattleBasicByIndex(partyInvenBasic.DungeonIndex);
                    if (raidBasic != null)
                    {
                        tempTitle = raidBasic._dungeonNameText;
                    }
                }
            }
			break;
			default:
				GameUtil.Log("None BattleModeType BattleMode"+(BattleModeType)_reviewPostsData.GetMainCode());
				return;
			}
			break;
		}
		_labelTitle.text = tempTitle;
        // Sort lays out the title row after the label changes.
        _objectSort.SendMessage("Sort");
		
		SetTabButton();
		_objectGird.SetActive(true);
		_objectGird.SendMessage("SetReviewPostsListData", _reviewPostsData);
		// Reports one review mission step for this main code each time the window is set up.
		MissionManager.CompleteMission((int)BM.BM_REVIEW, _reviewPostsData.GetMainCode(), 1);
	}

    /// <summary>
    /// Checks in order: empty text, text over characterLimit, then text that IsStringBlackSpace
    /// flags. Each failed check shows a message box and stops. Text that passes goes through
    /// CheckChatText and has its line breaks turned into spaces, then the request is sent before
    /// the field is reset.
    /// </summary>
    public void OnSubmit() {
        if (_inputScript.value == null || _inputScript.value == string.Empty) 
        {
            _objectMsgBox.SetActive(true);
            _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1552), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            return;
        }

        if (_inputScript.value.Length > _inputScript.characterLimit) {
            _objectMsgBox.SetActive(true);
            _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(string.Format("{0} {1}", _inputScript.characterLimit, LocalTextData.GetLocalText(1553)), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            return;
        }

        if (ChatInfoData.IsStringBlackSpace(_inputScript.value))
        {
            _objectMsgBox.SetActive(true);
            _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(ChatInfoData.Data._localTextBlackSpace, null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            return;
        }

        _inputScript.value = LocalTextData.CheckChatText(_inputScript.value);

        WebServerModule.instance.Request(new BoardWriteRequest(_reviewPostsData, RepleceValue(_inputScript.value),base.gameObject, OnCompletePostsWrite));
        SetChatInputBox();
    }

	/// <summary>
	/// Each CR and LF becomes its own space, so "a\r\nb" becomes "a  b".
	/// </summary>
	private string RepleceValue(string _value){
		_value = _value.Replace("\r"," ");
		_value = _value.Replace("\n"," ");
		return _value;
	}

    public void OnOK()
    {
        OnSubmit();
    }

    /// <summary>
    /// Clears the field and reapplies the placeholder text and the board's write limit. It runs on
    /// every tab setup and after each send.
    /// </summary>
    private void SetChatInputBox() {
        _inputScript.value = string.Empty;
        _inputScript.defaultText = LocalTextData.GetLocalText(1547);
        _inputScript.characterLimit = ChatInfoData.Data._boardWriteTextMaxCount;
    }

    void RequestExceptionIndexZero() {
		if (_objectMsgBox) {
			_objectMsgBox.SetActive(true);
            _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2550), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	void RequestExceptionPushMyPosts() {
		if (_objectMsgBox) {
			_objectMsgBox.SetActive(true);
			_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1551), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}
	
	/// <summary>
	/// Only BLR_ALREADY_LIKE and BLR_EXCEPTION have texts. Any other value shows a box with an
	/// empty message.
	/// </summary>
	void FailPushPostsErrorMsg(int _type) {
        
		string msgBoxMsg = string.Empty;
		switch((BoardLikeResult)_type){
		case BoardLikeResult.BLR_ALREADY_LIKE:
			msgBoxMsg = LocalTextData.GetLocalText(1549);
			break;
		case BoardLikeResult.BLR_EXCEPTION:
			msgBoxMsg = LocalTextData.GetLocalText(1548);
			break;
		}
		if (_objectMsgBox) {
			_objectMsgBox.SetActive(true);
			_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(msgBoxMsg, null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	void OnCompletePostsWrite() {
		// Passes 0, so the grid removes nothing locally and only reloads or refreshes.
		_objectGird.SendMessage("UpdatePostsList", GameUtil.ParseUInt((uint)0));
	}

	/// <summary>
	/// Pressing the current tab again does nothing. Otherwise the grid is switched off and on
	/// around the tab change, which runs the grid's OnDisable reset before the new data arrives.
	/// </summary>
	void OnSelect(int _uniqueIndex) {
		if (_reviewPostsData.GetReviewPostsTabType() == _uniqueIndex)
			return;
		
		_objectGird.SetActive(false);
		
		_reviewPostsData.ChangeTab(_uniqueIndex);
		SetTabButton();
		
		_objectGird.SetActive(true);
		_objectGird.SendMessage("SetReviewPostsListData", _reviewPostsData);
	}

	void SetTabButton() {
		for (int i = 0, max = _objectTabTypeButton.Length; i < max; ++i) {
			_objectTabTypeButton[i].SendMessage("SelectTabIndex", _reviewPostsData.GetReviewPostsTabType());
		}

        SetChatInputBox();
    }
	
	GameObject _objectPlayerInfoCardWindow;
	/// <summary>
	/// Index 0 means no user and is ignored. The card window is looked up once and cached. If it is
	/// already open, its modal object is cleared before it is shown for the new user.
	/// </summary>
	void OnIDButtonClick(uint _userIndex) {
		if (_userIndex == 0) {
			return;
		}

		if (_objectPlayerInfoCardWindow == null && FindObjectManager.instance != null) {
                _objectPlayerInfoCardWindow = FindObjectManager.instance.GetObject("PlayerInfoCardWindow");
        }
		if (_objectPlayerInfoCardWindow) {
			if (_objectPlayerInfoCardWindow.activeSelf) {
				_objectPlayerInfoCardWindow.SendMessage("ClearModalObject", _objectPlayerInfoCardWindow);
			}
			_objectPlayerInfoCardWindow.SetActive(true);
			_objectPlayerInfoCardWindow.SendMessage("SetPlayerInfoCardWindow", new PlayerInfoCardData(_userIndex,0));
		}
	}
	
}
