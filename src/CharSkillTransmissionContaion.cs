/*
 * Runs the skill transmission screen, where one owned hero (the giving one) and a second hero (the
 * receiving one) are picked for a trade that the item slots preview as minus and plus
 * GetTransferCount skill levels. SelectWindow resets the picks and sets up the shared inventory,
 * which reports picks back through OnSelectTarget, OnSelectStuff and OnSelectTrigger. SetState
 * switches between picking the giver and picking the receiver, and loads the giver's transmission
 * row into _basic. SetTransmissionButton redraws the jewel, ticket and limit widgets from _basic.
 * Either click handler opens a yes/no box on this object, OnMsgOk sends the request, and the
 * completion callbacks show the effect window and decide which picks stay.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class CharSkillTransmissionContaion : MonoBehaviour
{
	//---------------------------------------------------------
	// 인스펙터 연결 변수
	//---------------------------------------------------------
	private GrowInvenState	_growInvenState	    = GrowInvenState.GIS_TARGET_SELECT;		// 인벤 모드
	public UnityEngine.GameObject  _objectGrowEffectWindow	= null;
	public UnityEngine.GameObject	_objectMainModalWindow	= null;                 // 메인 모달 윈도우
	public UnityEngine.GameObject 	_objectTransferCharItem = null;						// 표시된 캐릭터
	public UnityEngine.GameObject	_objectReciverCharItem	= null;						// 표시된 캐릭터
	public UnityEngine.GameObject	_objectTranferCharSlotText	= null;						// 캐릭터 없음 표시
	public UnityEngine.GameObject	_objectReciverCharSlotText	= null;						// 캐릭터 없음 표시
	public UnityEngine.GameObject 	_objectTransferAfterCharItem = null;						// 표시된 캐릭터
	public UnityEngine.GameObject 	_objectReciverAfterCharItem = null;						// 표시된 캐릭터
	public UnityEngine.GameObject	_objectTransmissionButton	= null;		            // 전승 하기 버튼
	public UILabel					_labelTransmissionLimitInfo	= null;
	public UnityEngine.GameObject	_objectTotalRemainCountInfo	= null;
	public UnityEngine.GameObject	_objectDisableTransmissionButton	= null;
	public UnityEngine.GameObject	_objectInventory		= null;						// 실제  인벤토리
	public UnityEngine.GameObject	_objectTransmissionTicketButton		= null;
	public UILabel	_labelTransmissionTicketCount			= null;
	public UnityEngine.GameObject	_objectTransmissionTicketIcon		= null;	
	public UnityEngine.GameObject	_objectCharListTitle		= null;	
	public Color _buttonJewelyNormalTop;
	public Color _buttonJewelyNormalBot;
	public Color _buttonJewelyEmptyTop;
	public Color _buttonJewelyEmptyBot;
	public Color _objectTickCountNomal;
	public Color _objectTickCountRed;
	
	//---------------------------------------------------------
	// 변수 선언
	//---------------------------------------------------------
	private uint			_reserveSelectTargetIndex  = 0;	// 메인 캐릭터로 선택할 캐릭터 인벤 인덱스
	/// <summary>
	/// Inventory index of the giving hero. 0 means none is chosen, and every check in this class
	/// treats 0 as empty.
	/// </summary>
	private uint			_selectTransferIndex = 0;	// 전승하는
	private uint			_selectReciverIndex = 0;	// 전승받는
	private System.Text.StringBuilder _sb = new System.Text.StringBuilder();
	/// <summary>
	/// Transmission row for the giving hero's group. SetState clears it and sets it again only for
	/// receiver selection, so null makes SetTransmissionButton show the summary for all groups.
	/// </summary>
	private CharSkillTransmissionBasic _basic = null;
	private CharSkillBuffInfoBasic _infoBasic;
	/// <summary>
	/// Filled for the receiving hero in OnMsgOk and handed as a whole to the effect window once the
	/// request completes.
	/// </summary>
	private CharGrowthUpRequestData _growthUpRequestData = new CharGrowthUpRequestData();
	/// <summary>
	/// Guards OnMsgOk against a repeat request. It is set when a request is sent and cleared in
	/// OnResultFail, OnCompleteTransmissionRequest or SelectWindow.
	/// </summary>
	private bool _request = false;
	/// <summary>
	/// Inventory index of the ticket item to spend, or 0 for none. It is set in
	/// OnClickTransmissionTicket, sent with the request by OnMsgOk, and cleared by OnMsgX and
	/// OnCompleteTransmissionRequest.
	/// </summary>
	private uint _ticketIndex = 0;
	//---------------------------------------------------------
	// 화면에 진입했을 때
	//---------------------------------------------------------
	void OnMoveScreenIn()
	{
		// Recomputes the button area from the current jewel count and limit counters each time the
		// screen is entered.
		SetTransmissionButton();
	}
	/// <summary>
	/// Full reset, used on opening and when a giver has no skill level left. It clears both picks
	/// and the request guard and hides all four hero slots. It then sets up the inventory: this
	/// object as event target, sort by skill level, owned heroes only, scroll position 0. Last,
	/// SetState rebuilds the giver-selection view.
	/// </summary>
	public void SelectWindow()
	{
		// 초기화
		_reserveSelectTargetIndex = 0;
		_selectTransferIndex = 0;	// 전승하는
		_selectReciverIndex = 0;	// 전승받는
		_request = false;
		_objectTransferCharItem.SetActive(false);
		_objectReciverCharItem.SetActive(false);
		_objectTransferAfterCharItem.SetActive(false);
		_objectReciverAfterCharItem.SetActive(false);
		_objectInventory.SetActive(true);
		_objectInventory.SendMessage("SetEventTrigger", this.gameObject);
		_objectInventory.SendMessage("SetSortType",  new SortInfoData((int)CharSortType.CST_SKILLLEVEL, true, true, (int)CharHaveFilter.CHF_HAVE_ONLY));
		_objectInventory.SendMessage("SetMainTargetCharIndex", _reserveSelectTargetIndex);
		_objectInventory.SendMessage("SetGrowTargetCharIndex", _reserveSelectTargetIndex);
		_objectInventory.SendMessage("StartPosition", GameUtil.ParseInt(0));
		SetState(GrowInvenState.GIS_TARGET_SELECT);
	}
	// 현재 인벤 모드
	void SetState(GrowInvenState _state)
	{
		_basic = null;
		_growInvenState = _state;
		switch(_growInvenState)
		{
		case GrowInvenState.GIS_TARGET_SELECT:
			// OnSelectTarget(0) and OnSelectStuff(0) empty both slots. With a 0 index,
			// OnSelectTarget does not call back into SetState.
			OnSelectTarget(0);
			OnSelectStuff (0);
			_objectInventory.SendMessage("InitializeInventory", GameUtil.ParseInt((int)InvenContentsMode.ICM_CHAR_TRANSFER));
			_objectInventory.SendMessage("SetGrowInvenState", _growInvenState);
			_objectCharListTitle.SendMessage("SetText", LocalTextData.GetLocalText(1731));	   	// 슬롯 변환 재료 선택
			break;
		case GrowInvenState.GIS_STUFF_SELECT:
		// Any other mode is handled as receiver selection. OnSelectStuff(0) releases a chosen
		// receiver in the inventory before the index is zeroed below.
		default:
			OnSelectStuff (0);
			CharInvenBasic transferChar = CharInvenManager.GetCharInvenByIndex(_selectTransferIndex);
			if (transferChar != null && transferChar.GetCharBasic() != null)
			{
				// If the giver or its base data is missing, _basic stays null and the summary text
				// is shown instead of the trade buttons.
				_basic = CharSkillTransmissionData.GetCharSkillTransmissionBasic(transferChar.GetCharBasic()._groupCode);
			}
			_selectReciverIndex = 0;
			_objectInventory.SendMessage("SetGrowInvenState", GrowInvenState.GIS_STUFF_SELECT);
			_objectInventory.SendMessage ("UpdateTransmissionGridItem", _selectTransferIndex);
			_objectCharListTitle.SendMessage("SetText", LocalTextData.GetLocalText(1732));	   	// 변경될 슬롯 선택
			break;
		}
		SetTransmissionButton();
	}
	
	/// <summary>
	/// Hides all four widgets, then shows only the ones for the current case. With no row loaded,
	/// it shows the summary of remaining counts. With a row loaded, it shows either the jewel
	/// button with its limit text or the disabled button with the reset wait time, and in both
	/// cases the ticket button.
	/// </summary>
	private void SetTransmissionButton()
	{
		_objectTransmissionButton.SetActive(false);
		_objectTotalRemainCountInfo.SetActive(false);
		_objectDisableTransmissionButton.SetActive(false);
		_objectTransmissionTicketButton.SetActive(false);
		
		if (_basic == null)
		{
			// These values go to GetRemainCount as group codes and also fill the '#' mark of their
			// text. A group with no row gives a remaining count of 0.
			int countLimit4 = 4;
			int countLimit5 = 5;
			int countLimitMax = 99;
			// Each Replace runs on the whole builder, so the '#' and '@' marks are filled right
			// after each template is appended. Marks added by the next copy of the same template
			// are then still fresh.
			_sb.Length = 0;
			_sb.Append(LocalTextData.GetLocalText(1729));	   	
			_sb.Append("\n");
			_sb.Append(LocalTextData.GetLocalText(1730));	   	
			_sb.Replace("#", countLimit4.ToString());
			_sb.Replace("@", GetRemainCount(countLimit4).ToString());
			_sb.Append("/");
			_sb.Append(LocalTextData.GetLocalText(1730));	   	
			_sb.Replace("#", countLimit5.ToString());
			_sb.Replace("@", GetRemainCount(countLimit5).ToString());
			_sb.Append("/");
			_sb.Append(LocalTextData.GetLocalText(6802));	   	
			_sb.Replace("@", GetRemainCount(countLimitMax).ToString());
			_objectTotalRemainCountInfo.SetActive(true);
			_objectTotalRemainCountInfo.SendMessage("SetText", _sb.ToString());
		}
		else
		{
			// A trade is open while the row's limit is above the used count from
			// ShopBuyLimitManager. For example, limit 3 with 2 used shows the button, and 3 used
			// shows the wait time.
			int _goodsLimitCount = _basic._goodsLimitCount;
			int _totalLimitCount = ShopBuyLimitManager.GetLimitCount(_basic._goodsLimitCountField);
			if (_goodsLimitCount > _totalLimitCount)
			{
				_objectTransmissionButton.SetActive(true);
				_objectTransmissionButton.SendMessage("SetText", _basic._transmissionJewelyCount.ToString());
				// Only the colors depend on the jewel count here; the jewel check that stops the
				// trade is in OnClickTransmission.
				if (UserDataManager.UserData.GetJewelry() >= _basic._transmissionJewelyCount)
				{
					_objectTransmissionButton.SendMessage("SetTextTopGradation", _buttonJewelyNormalTop);
					_objectTransmissionButton.SendMessage("SetTextBottomGradation", _buttonJewelyNormalBot);
				}
				else
				{
					_objectTransmissionButton.SendMessage("SetTextTopGradation", _buttonJewelyEmptyTop);
					_objectTransmissionButton.SendMessage("SetTextBottomGradation", _buttonJewelyEmptyBot);
				}
				
				_sb.Length = 0;
				_sb.Append(LocalTextData.GetLocalText(1734));	   	
				_sb.Replace("#", _goodsLimitCount.ToString());
				// '@' gets the remaining count for the row's group, which is the limit minus the
				// used count, floored at 0.
				_sb.Replace("@", GetRemainCount(_basic._groupCode).ToString());
				_labelTransmissionLimitInfo.text = _sb.ToString();
				
				_objectTransmissionButton.SendMessage("Sort");
			}
			else
			{
				_sb.Length = 0;
				_sb.Append(LocalTextData.GetLocalText(1735));	
				
				// Seconds until the limit resets, shown in the largest whole unit. For example,
				// 90000 s is 1500 min, 25 h, about 1.04 days, so the day text gets 1, and 3000 s
				// gives 50 min. Under 60 s the last text is used, with no number.
				float remainTime = ShopBuyLimitManager.GetLimitDateRemainSeconds(_basic._goodsLimitCountField);
				float remainTimeMin = remainTime / 60f;
				float remainTimeHour = remainTimeMin / 60;
				float remainTimeDay = remainTimeHour / 24;
				
				if ((int)remainTimeDay > 0)
				{
					_sb.Append(LocalTextData.GetLocalText(428));	
					_sb.Replace("@", ((int)remainTimeDay).ToString());
				}
				else if ((int)remainTimeHour > 0)
				{	
					_sb.Append(LocalTextData.GetLocalText(429));	
					_sb.Replace("@", ((int)remainTimeHour).ToString());
				}
				else if ((int)remainTimeMin > 0)
				{
					_sb.Append(LocalTextData.GetLocalText(431));	
					_sb.Replace("@", ((int)remainTimeMin).ToString());
				}
				else
				{
					_sb.Append(LocalTextData.GetLocalText(1418));
				}
				
				_objectDisableTransmissionButton.SetActive(true);
				_objectDisableTransmissionButton.SendMessage("SetText", _sb.ToString());
			}
			
			// Reached only with _basic set, which TransmissionTicketButtonState needs for the
			// ticket count.
			TransmissionTicketButtonState();
		}
	}
	
	/// <summary>
	/// Shows the ticket cost from _basic and looks for the ticket resource whose _magicValue1
	/// equals the giver's group code. The button is enabled only when that ticket is in the
	/// inventory with a count above 0. Otherwise the count turns red, SetButtonEnable false is
	/// sent, and then SetColliderEnable true is sent.
	/// </summary>
	void TransmissionTicketButtonState()
	{
		_objectTransmissionTicketButton.SetActive(true);
		_labelTransmissionTicketCount.text = _basic._transmissionTicketCount.ToString();
		
		CharInvenBasic _transferChar = CharInvenManager.GetCharInvenByIndex(_selectTransferIndex);
		List<ResourcesBasic> _resourceBasicList = ResourcesData.GetResourceBasicListByResourcesType((int)ResourcesType.CHARACTER_TICKET);
		ResourcesBasic resourcesBasic = _resourceBasicList.Find(r => r._magicValue1 == _transferChar.GetCharBasic()._groupCode);
		if (resourcesBasic != null)
		{
			_objectTransmissionTicketIcon.SendMessage("ChangeSpriteByPath", resourcesBasic._imageSmallIcon);
			ItemInvenBasic _itemInvenBasicInven = ItemInvenManager.GetItemInvenByCode(resourcesBasic._code, (int)ItemInvenType.IIT_INVEN);		
			
			if (_itemInvenBasicInven != null && _itemInvenBasicInven.GetCount() > 0)
			{
				_labelTransmissionTicketCount.color = _objectTickCountNomal;
				_objectTransmissionTicketButton.SendMessage("SetButtonEnable", true);
				// Returning here keeps the red, disabled settings below from overwriting the
				// enabled state.
				return;
			}
		}
		
		_labelTransmissionTicketCount.color = _objectTickCountRed;
		_objectTransmissionTicketButton.SendMessage("SetButtonEnable", false);
		_objectTransmissionTicketButton.SendMessage("SetColliderEnable", true);
	}
	
	void UnSelectWindow(){
		_objectInventory.SetActive(false);
	}
	public void OnClickTransmissionTicket()
	{
		// Both picks must be set; OnClickTransmission opens with the same check.
		if (_selectTransferIndex == 0 || _selectReciverIndex == 0)
		{
			if (FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(10158), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return;
		}
		
		string message = LocalTextData.GetLocalText(1737);
		CharInvenBasic transferChar = CharInvenManager.GetCharInvenByIndex(_selectTransferIndex);
		CharInvenBasic _reciverChar = CharInvenManager.GetCharInvenByIndex(_selectReciverIndex);
		message = message.Replace("#", transferChar.GetCharBasic()._name);
		message = message.Replace("@", _reciverChar.GetCharBasic()._name);
						
		List<ResourcesBasic> _resourceBasicList = ResourcesData.GetResourceBasicListByResourcesType((int)ResourcesType.CHARACTER_TICKET);
		// This ticket is matched to the giving hero's group code, as in the button state.
		ResourcesBasic resourcesBasic = _resourceBasicList.Find(r => r._magicValue1 == transferChar.GetCharBasic()._groupCode);
		if (resourcesBasic != null)
		{	
			ItemInvenBasic _itemInvenBasicInven = ItemInvenManager.GetItemInvenByCode(resourcesBasic._code, (int)ItemInvenType.IIT_INVEN);		
			// Only the item's presence is checked here, and its inventory index is kept in
			// _ticketIndex for OnMsgOk.
			if (_itemInvenBasicInven != null)
			{
				_ticketIndex = _itemInvenBasicInven.GetIndex();
			}
			else
			{
				_ticketIndex = 0;
				if (FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1762), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return;
			}
		}
		else
		{
			_ticketIndex = 0;
			if (FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1762), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return;
		}
		
		// Only a matched ticket in the inventory reaches the confirmation.
		FindObjectManager.instance.SetMessageBox(new MessageBoxData(message, this.gameObject, MsgBoxType.MSG_YESNO, 0f, (int)LOCALTEXT.WAVE_BUY_YES, (int)LOCALTEXT.WAVE_BUY_NO));
	}
	/// <summary>
	/// Jewel path to the same confirmation. It needs both picks, enough jewels (otherwise the jewel
	/// shop prompt opens) and an open limit. _basic is read without a null check; SetState sets it
	/// once a giver is chosen.
	/// </summary>
	public void OnClickTransmission()
	{
		if (_selectTransferIndex == 0 || _selectReciverIndex == 0)
		{
			if (FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(10158), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return;
		}
		
		if (UserDataManager.UserData.GetJewelry() < _basic._transmissionJewelyCount)
		{
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(ShopTabType.STY_JEWELRY, false));
			}
			return;
		}
		
		int _goodsLimitCount = _basic._goodsLimitCount;
		int _totalLimitCount = ShopBuyLimitManager.GetLimitCount(_basic._goodsLimitCountField);
		if (_goodsLimitCount > _totalLimitCount)
		{
			if (FindObjectManager.instance)
			{
				string message = LocalTextData.GetLocalText(1737);
				CharInvenBasic transferChar = CharInvenManager.GetCharInvenByIndex(_selectTransferIndex);
				CharInvenBasic _reciverChar = CharInvenManager.GetCharInvenByIndex(_selectReciverIndex);
				message = message.Replace("#", transferChar.GetCharBasic()._name);
				message = message.Replace("@", _reciverChar.GetCharBasic()._name);
				
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(message, this.gameObject, MsgBoxType.MSG_YESNO, 0f, (int)LOCALTEXT.WAVE_BUY_YES, (int)LOCALTEXT.WAVE_BUY_NO));
			}
		}
		else
		{
			if (FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1735), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
		}
		
	}
	/// <summary>
	/// Sends at most one request at a time because of _request. It loads the receiving hero into
	/// _growthUpRequestData and, for each entry of the next total skill level, records its upgrade
	/// type for the effect window.
	/// </summary>
	void OnMsgOk()
	{
		// 서버연동 처리
		if (_request)
		{
			return;
		}
		_request = true;
		_growthUpRequestData.ClearData(_selectReciverIndex);
		
		int beforeSkillLevel = _growthUpRequestData.CharInfo.GetTotalSkillLevel();
		// The loop below runs only for afterSkillLevel. For example, a total of 3 reads level 4
		// once.
		int afterSkillLevel = beforeSkillLevel + 1;
		
		_infoBasic = SkillInfoData.GetCharSkillBuffInfoBasic(_growthUpRequestData.CharInfo.GetCharBasic());
		
		_growthUpRequestData.ClearSkillResultType();
		for (int i = beforeSkillLevel + 1; i < afterSkillLevel + 1; i++)
		{
			CharSkillBuffExtendBasicList extendBasicList = _infoBasic.GetSkillLevelInfo(i);
			for (int iExtend = 0; iExtend < extendBasicList._itemList.Count; iExtend++)
			{
				// NONE, LOCK and any other value are skipped. UPGRADE, UPGRADE_EXTEND and NEW are
				// stored under their entry position iExtend.
				switch((CharSkillBuffUpgradeDataType)extendBasicList._itemList[iExtend]._charSkillBuffUpgradeDataType)
				{
				case CharSkillBuffUpgradeDataType.CSBUDT_NONE :
				case CharSkillBuffUpgradeDataType.CSBUDT_LOCK :
					continue;
				case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE :
					break;
				case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE_EXTEND :
					break;
				case CharSkillBuffUpgradeDataType.CSBUDT_NEW :
					break;
				default:
					continue;
				}
				_growthUpRequestData.SetSkillUpResultType(iExtend, (CharSkillBuffUpgradeDataType)extendBasicList._itemList[iExtend]._charSkillBuffUpgradeDataType);
			}
		}

		// _ticketIndex is 0 unless OnClickTransmissionTicket found a ticket since the last reset.
		WebServerModule.instance.Request(new SkillTransmissionRequest( _selectTransferIndex, _selectReciverIndex,_ticketIndex, _basic, this.gameObject, OnCompleteTransmissionRequest));
	}
	
	/// <summary>
	/// Declining drops any ticket chosen for this confirmation; both picks stay.
	/// </summary>
	void OnMsgX()
	{
		// 돌아간다.
		_ticketIndex = 0;
	}
	
	void OnResultFail()
	{
		_request = false;
	}
	/// <summary>
	/// Clears the ticket and the guard, then opens the effect window with this object as its event
	/// target and the result types filled in OnMsgOk.
	/// </summary>
	void OnCompleteTransmissionRequest()
	{
		_ticketIndex = 0;
		_request = false;
		
		// 스킬 강화 이펙트창 소환
		_objectGrowEffectWindow.SetActive(true);
		_objectGrowEffectWindow.SendMessage("SetEventTrigger", this.gameObject);
		_objectGrowEffectWindow.SendMessage("SetGrowSkillTransmissionEffectWindow", _growthUpRequestData);
	}
	
	/// <summary>
	/// Rereads both heroes after a trade. A giver that is gone or has skill level 0 resets the
	/// whole screen. A receiver at max skill level is released so another can be picked, and a
	/// missing receiver returns to giver selection. Otherwise both slots and the preview are
	/// refreshed.
	/// </summary>
	void OnCompleteGrowEffect()
	{
		//스킬이 정상적으로 올라갔거나 한계를 넘어섰거나
		CharInvenBasic transferChar = CharInvenManager.GetCharInvenByIndex( _selectTransferIndex);
		if (transferChar != null)
		{
			if (transferChar.GetSkillLevel() == 0)
			{
				SelectWindow();
				// 전승할 캐릭터의 스킬이 모두 0 일 경우에는 초기화 
				
			}
			else
			{
				CharInvenBasic reciverChar = CharInvenManager.GetCharInvenByIndex(_selectReciverIndex);
				if (reciverChar != null)
				{
					if (reciverChar.IsMaxSkillLevel())
					{
						// 전승할 캐릭터만 바꾼다.
						_objectTransferCharItem.SendMessage("SetInvenIndex", _selectTransferIndex);
						// OnSelectTrigger with the receiver's index releases it and reenters
						// receiver selection, which also reloads _basic and the buttons.
						OnSelectTrigger(_selectReciverIndex);
					}
					else
					{
						// _transfer에 현재 성장 정보를 보여준다.
						_objectTransferCharItem.SendMessage("SetInvenIndex", _selectTransferIndex);
						_objectReciverCharItem.SendMessage("SetInvenIndex", _selectReciverIndex);
						CheckCharIndex();
					}
				}
				else
				{
					SetState(GrowInvenState.GIS_TARGET_SELECT);
				}
			}
		}
		else
		{
			SelectWindow();
		}
	}
	/// <summary>
	/// Handles a click on a hero that is already chosen: the giver resets both picks, and the
	/// receiver is released. Any other index only refreshes the preview, and 0 is ignored.
	/// </summary>
	void OnSelectTrigger(uint _uniqueIndex)
	{
		if (_uniqueIndex == 0) {
			return;
		}
		// 선택초기화
		if (_selectTransferIndex == _uniqueIndex)
		{
			SetState(GrowInvenState.GIS_TARGET_SELECT);
		}
		else if (_selectReciverIndex == _uniqueIndex)
		{
			_objectInventory.SendMessage("OnUnSelect", _uniqueIndex);
			SetState(GrowInvenState.GIS_STUFF_SELECT);
		}
		CheckCharIndex();
	}
	/// <summary>
	/// A nonzero index fills the giver slot and moves on to receiver selection; 0 only shows the
	/// empty-slot text.
	/// </summary>
	void OnSelectTarget(uint _uniqueIndex)
	{
		_selectTransferIndex = _uniqueIndex;
		if (_selectTransferIndex != 0)
		{
			_objectTranferCharSlotText.SetActive( false);
			_objectTransferCharItem.SetActive(true);
			
			_objectTransferCharItem.SendMessage("SetInvenIndex", _selectTransferIndex);
			SetState(GrowInvenState.GIS_STUFF_SELECT);
		}
		else
		{
			_objectTranferCharSlotText.SetActive( true);
			_objectTransferCharItem.SetActive(false);
		}
	}
	/// <summary>
	/// Keeps at most one receiver. If one is already chosen, a new pick is turned back in the
	/// inventory and the old one is kept, while a 0 releases the current one. If none is chosen,
	/// the index is taken as it is. The slot display then follows _selectReciverIndex.
	/// </summary>
	void OnSelectStuff(uint _uniqueIndex)
	{
		
		if (_selectReciverIndex != 0 && _uniqueIndex != 0)
		{
			_objectInventory.SendMessage("OnUnSelect", _uniqueIndex);
		}
		else if (_selectReciverIndex != 0)
		{
			_objectInventory.SendMessage("OnUnSelect", _selectReciverIndex);	 // 기존의것을 꺼준다.
			_selectReciverIndex = _uniqueIndex;
			_objectInventory.SendMessage("UpdateTransmissionGridItem", _selectTransferIndex);
			CheckCharIndex();
		}
		else
		{
			_selectReciverIndex = _uniqueIndex;
			_objectInventory.SendMessage("UpdateTransmissionGridItem", _selectTransferIndex);
			CheckCharIndex();
		}
		
		if (_selectReciverIndex != 0)
		{
			_objectReciverCharSlotText.SetActive( false);
			_objectReciverCharItem.SetActive(true);
			_objectReciverCharItem.SendMessage("SetInvenIndex", _selectReciverIndex);
		}
		else
		{
			_objectReciverCharSlotText.SetActive( true);
			_objectReciverCharItem.SetActive(false);
		}
		
	}
	
	
	/// <summary>
	/// The before and after preview slots show only while both picks are set, each with its own
	/// index.
	/// </summary>
	void CheckCharIndex()
	{
		if ( _selectTransferIndex != 0 && _selectReciverIndex != 0)
		{
			// Process Berfore and After
			_objectTransferAfterCharItem.SetActive(true);
			_objectTransferAfterCharItem.SendMessage("SetTransferCharAfter", _selectTransferIndex);
			
			_objectReciverAfterCharItem.SetActive(true);
			_objectReciverAfterCharItem.SendMessage("SetReciverCharAfter", _selectReciverIndex);
		}
		else
		{
			_objectTransferAfterCharItem.SetActive(false);
			_objectReciverAfterCharItem.SetActive(false);
		}
	}
	/// <summary>
	/// Returns the limit of the first row with the group code, or 0 when no row matches.
	/// </summary>
	private int GetLimitCount(int _groupCode)
	{
		List<CharSkillTransmissionBasic> _listBasic = CharSkillTransmissionData.GetCharSkillTransmissionBasicList();
		int _count = _listBasic.Count;
		for (int i=0; i<_count; i++)
		{
			if (_listBasic[i]._groupCode == _groupCode)
			{
				return _listBasic[i]._goodsLimitCount;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Remaining trades for the first row of the group: the limit minus the used count, floored at
	/// 0. For example, 5 and 2 give 3, and 5 and 7 give 0; no matching row also gives 0.
	/// </summary>
	private int GetRemainCount(int _groupCode)
	{
		List<CharSkillTransmissionBasic> _listBasic = CharSkillTransmissionData.GetCharSkillTransmissionBasicList();
		int _count = _listBasic.Count;
		for (int i=0; i<_count; i++)
		{
			if (_listBasic[i]._groupCode == _groupCode)
			{
				int _goodsLimitCount = _listBasic[i]._goodsLimitCount;
				int _totalLimitCount = ShopBuyLimitManager.GetLimitCount(_listBasic[i]._goodsLimitCountField);
				return Mathf.Max(0, _goodsLimitCount - _totalLimitCount); 
			}
		}
		return 0;
	}
}
