/*
 * Builds the small action menu for an equipment card in the viewer and carries out the action the
 * player picks. SetSmallMenu must run first: it reads the viewer's character and other-inventory
 * indices, looks up the matching records and chooses which buttons to show. Upgrade, smelting and
 * chat open other windows or the channel link directly. Equip and detach first open a change-stat
 * message box; that box calls back into OnMsgOk or OnChangeOk, which send a server request. The
 * request's completion callback writes the slot change into CharInvenManager and refreshes any
 * open windows through EquipmentResultUpdate. Window references are found by name on demand and
 * cached, and _equipState decides which branch OnMsgOk takes.
 */
using UnityEngine;

public class CharEquipmentSmallMenu : MonoBehaviour
{
	GameObject _objectMessageBox;
	GameObject _objectEquipUpgradeWindow;
	GameObject _objectEquipmentWindow;
	GameObject _objectEquipSlotSelectWindow;
	GameObject _objectCharCardWindow;
	GameObject _objectEquipSmeltingWindow;
	GameObject _objectSoulItemWindow;
	GameObject _objectCharInventoryWindow;

	public GameObject _objectEquipmentChangeStatMessageBox;
	public GameObject _objectDetachEquip;
	public GameObject _objectUpgrade;
	public GameObject _objectSmelting;
	public GameObject _objectEquipedButton;
	public GameObject _objectUpgradeDisable;
	public GameObject _objectSmeltingDisable;
	public GameObject _objectChatButton;
	public UILabel _labelEquipedButton;

	public Color _whiteTop;
	public Color _whiteBot;
	public Color _redTop;
	public Color _redBot;

	ViewerCardInfo _viewerCardInfo;
	CharEquipmentState _equipState;
	CharInvenBasic _charInvenBasic;
	EquipInvenBasic _equipInvenBasic;
	EquipmentBasic _equipmentBasic;

	/// <summary>
	/// Clears only the three looked-up records; _viewerCardInfo and _equipState are kept. It runs
	/// at the start of SetSmallMenu and after each finished action, so one card's data does not
	/// carry into the next.
	/// </summary>
	void Init()
	{
		_charInvenBasic = null;
		_equipInvenBasic = null;
		_equipmentBasic = null;
	}

	/// <summary>
	/// Chooses the menu type from the two indices. Both zero gives display only. A nonzero other
	/// index means equipment from the inventory: with a character it is CEMT_NEW (equip), and
	/// without one it is CEMT_RUNE_INVENTORY. Otherwise the card is equipment already worn by a
	/// character, which gives CEMT_CHANGE. For example, a character index of 5 with another index
	/// of 12 gives CEMT_NEW and sets the equip label's colour.
	/// </summary>
	void SetSmallMenu(ViewerCardInfo _viewerInfodata)
	{
		Init();
		_viewerCardInfo = _viewerInfodata;
		_charInvenBasic = CharInvenManager.GetCharInvenByIndex(_viewerCardInfo.GetCharInvenIndex());

		if (_viewerCardInfo.GetCharInvenIndex() == 0 && _viewerCardInfo.GetOtherInvenIndex() == 0)
		{
			SetMenuButton(CharEquipmentMenuType.CEMT_DISPLAY);
		}
		else if(_viewerCardInfo.GetOtherInvenIndex() != 0)
		{
			_equipInvenBasic = EquipInvenManager.GetEquipInvenByIndex(_viewerCardInfo.GetOtherInvenIndex());

			// If the inventory entry or its equipment data is missing, the whole menu is hidden
			// instead of showing buttons that have nothing to act on.
			if(_equipInvenBasic == null)
			{
				GameUtil.Log("_equipInvenBasic null : " + _viewerCardInfo.GetOtherInvenIndex());
				gameObject.SetActive(false);
				return;
			}

			if(_equipInvenBasic.GetBasic() == null)
			{
				GameUtil.Log("_equipmentBasic null : " + _viewerCardInfo.GetOtherInvenIndex());
				gameObject.SetActive(false);
				return;
			}
			
			if(_charInvenBasic != null)
			{
				SetMenuButton(CharEquipmentMenuType.CEMT_NEW);
				SetIsMountableEquip(EquipInvenManager.IsMountableEquipByEquipmentAndCharBasic(_equipInvenBasic.GetBasic(), _charInvenBasic.GetCharBasic()));
			}
			else
			{
				SetMenuButton(CharEquipmentMenuType.CEMT_RUNE_INVENTORY);
			}
		}
		else
		{
			SetMenuButton(CharEquipmentMenuType.CEMT_CHANGE);
			if(_charInvenBasic != null)
			{
				// This is the equipment already worn, looked up by the viewer's code. Detach,
				// upgrade and smelting use it when there is no inventory record.
				_equipmentBasic = EquipmentInfoData.GetEquipmentByCode(_viewerInfodata.GetCode());
			}
				
		}
	}

	/// <summary>
	/// All seven buttons are hidden first, so each call starts from an empty set and the switch
	/// only turns on the buttons for that type.
	/// </summary>
	void SetMenuButton(CharEquipmentMenuType _type)
	{
		_objectDetachEquip.SetActive(false);
		_objectSmelting.SetActive(false);
		_objectEquipedButton.SetActive(false);
		_objectUpgrade.SetActive(false);
		_objectUpgradeDisable.SetActive(false);
		_objectSmeltingDisable.SetActive(false);
		_objectChatButton.SetActive(false);

		switch(_type)
		{
			case CharEquipmentMenuType.CEMT_NEW:
				{
					_objectUpgrade.SetActive(true);
					_objectSmelting.SetActive(true);
					_objectEquipedButton.SetActive(true);
					CheckAbleUpgrade();
					break;
				}
				
			case CharEquipmentMenuType.CEMT_CHANGE:
				{
					_objectUpgrade.SetActive(true);
					_objectSmelting.SetActive(true);
					_objectDetachEquip.SetActive(true);
					CheckAbleUpgrade();
					break;
				}

			case CharEquipmentMenuType.CEMT_DISPLAY:
				{
					// 아무 버튼도 없음
					break;
				}

			case CharEquipmentMenuType.CEMT_RUNE_INVENTORY:
				{
					_objectUpgrade.SetActive(true);
					_objectSmelting.SetActive(true);
					_objectChatButton.SetActive(true);
					CheckAbleUpgrade();
					break;
				}
		}
	}

	/// <summary>
	/// Prefers the inventory equipment and falls back to the worn equipment. The disabled overlays
	/// are only switched on here; they are switched off again only by the reset at the top of
	/// SetMenuButton.
	/// </summary>
	void CheckAbleUpgrade()
	{
		EquipmentBasic equipmentBasic = null;

		if ( _equipInvenBasic != null )
		{
			equipmentBasic = _equipInvenBasic.GetBasic();
		}
		else
		{
			equipmentBasic = _equipmentBasic;
		}

		if (equipmentBasic != null)
		{
			// The upgrade overlay appears when the current power grade has no next grade. The
			// smelting overlay appears when the options are not open.
			if (!EquipmentInfoData.IsNextEquipGrade(equipmentBasic._subBasic._powerGrade))
			{
				_objectUpgradeDisable.SetActive(true);
			}
			if (!equipmentBasic._subBasic.IsOpenOptions())
			{
				_objectSmeltingDisable.SetActive(true);
			}
		}
	}

	/// <summary>
	/// The equip button stays active in both cases. A non-mountable item only changes to the red
	/// gradient and other text, and OnClickEquipped then explains why it cannot be equipped.
	/// </summary>
	void SetIsMountableEquip(bool _is)
	{
		if(_is)
		{
			_labelEquipedButton.gradientTop = _whiteTop;
			_labelEquipedButton.gradientBottom = _whiteBot;
			_labelEquipedButton.text = LocalTextData.GetLocalText(10043);
		}
		else
		{
			_labelEquipedButton.gradientTop = _redTop;
			_labelEquipedButton.gradientBottom = _redBot;
			_labelEquipedButton.text = LocalTextData.GetLocalText(1519);
		}
	}

	/// <summary>
	/// Fills each reference that is still null by looking it up by name; references already found
	/// are kept. If there is no FindObjectManager, nothing is filled and the fields stay null. The
	/// public change-stat box is filled here too when it was not assigned in the Inspector.
	/// </summary>
	void GetFindObject()
	{
		if(FindObjectManager.instance != null)
		{
			if(_objectMessageBox == null)
				_objectMessageBox = FindObjectManager.instance.GetObject( "MessageBox");
			if(_objectEquipmentWindow == null)
				_objectEquipmentWindow = FindObjectManager.instance.GetObject( "EquipmentWindow" );
			if(_objectEquipUpgradeWindow == null)
				_objectEquipUpgradeWindow = FindObjectManager.instance.GetObject( "EquipmentUpgradeWindow" );
			if(_objectEquipSlotSelectWindow == null)
				_objectEquipSlotSelectWindow = FindObjectManager.instance.GetObject( "EquipmentSlotSelectWindow" );
			if(_objectCharCardWindow == null)
				_objectCharCardWindow = FindObjectManager.instance.GetObject( "CharCardWindow" );
			if(_objectEquipmentChangeStatMessageBox == null)
				_objectEquipmentChangeStatMessageBox = FindObjectManager.instance.GetObject( "EquipmentChangeStatMessageBox" );
			if(_objectEquipSmeltingWindow == null)
				_objectEquipSmeltingWindow = FindObjectManager.instance.GetObject( "EquipmentSmeltingWindow" );
			if(_objectSoulItemWindow == null)
				_objectSoulItemWindow = FindObjectManager.instance.GetObject( "SoulItemWindow" );
			if(_objectCharInventoryWindow == null)
				_objectCharInventoryWindow = FindObjectManager.instance.GetObject( "CharInventoryWindow - Modal");
		}
	}

	/// <summary>
	/// Acts only when worn equipment is known, which means the CEMT_CHANGE case with a character
	/// found. The state is set to detach before the box opens, so the later OnMsgOk takes the
	/// detach branch.
	/// </summary>
	public void OnClickDetachEquip()
	{
		if(_equipmentBasic != null)
		{
			_equipState = CharEquipmentState.CES_DETACH;
			GetFindObject();

			_objectEquipmentChangeStatMessageBox.SetActive(true);
			_objectEquipmentChangeStatMessageBox.SendMessage( "SetEventTrigger", gameObject);
			_objectEquipmentChangeStatMessageBox.SendMessage( "SetEquipmentChangeState", _viewerCardInfo);
			_objectEquipmentChangeStatMessageBox.SendMessage( "SelectChangeType", _equipState);
		}
	}

	public void OnClickUpgrade()
	{

		EquipmentBasic equipmentBasic = null;

		if ( _equipInvenBasic != null )
		{
			equipmentBasic = _equipInvenBasic.GetBasic();
		}
		else
		{
			equipmentBasic = _equipmentBasic;
		}



		if(equipmentBasic != null)
		{
			// At the highest grade, only a message box is shown. Otherwise the upgrade window gets
			// the viewer info, the viewer closes, and the lookups are cleared.
			if (!EquipmentInfoData.IsNextEquipGrade(equipmentBasic._subBasic._powerGrade))
			{
				GetFindObject();

				_objectMessageBox.SetActive(true);
				_objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1272), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			else
			{
				GetFindObject();

				_objectEquipUpgradeWindow.SetActive(true);
				_objectEquipUpgradeWindow.SendMessage("SetEquipmentUpgradWindow", _viewerCardInfo);
				if(FindObjectManager.instance != null)
					FindObjectManager.instance.CloseViewer();
				Init();
			}
		}
	}

	/// <summary>
	/// When the item cannot be mounted, the message is chosen in a fixed order: a negative
	/// _growType is checked first, then the star requirement, then a general message. For example,
	/// an equipment star requirement of 4 against a character star of 3, with a _growType of 0,
	/// picks the star message.
	/// </summary>
	public void OnClickEquipped()
	{
		GetFindObject();
		if(EquipInvenManager.IsMountableEquipByEquipmentAndCharBasic(_equipInvenBasic.GetBasic(), _charInvenBasic.GetCharBasic()) == false)
		{
			CharBasic charBasic = _charInvenBasic.GetCharBasic();
			EquipmentBasic equipmentBasic = _equipInvenBasic.GetBasic();
			int msgIndex = 0;
			if(charBasic._growType < 0)
			{
				msgIndex = 1711;
			}
			else if(equipmentBasic._mainBasic._usableCharStarGrade > charBasic._star)
			{
				msgIndex = 1520;
			}
			else
			{
				msgIndex = 1712;
			}
			_objectMessageBox.SetActive(true);
			_objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData( LocalTextData.GetLocalText(msgIndex), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));

		}
		else
		{
			// When the item can be mounted, the slot selection window opens with this object as
			// its event trigger and gets the viewer info.
			_objectEquipSlotSelectWindow.SetActive(true);
			_objectEquipSlotSelectWindow.SendMessage ("SetEventTrigger", gameObject);
			_objectEquipSlotSelectWindow.SendMessage ("SetViewrCardInfo", _viewerCardInfo);
		}

	}

	/// <summary>
	/// GetCount is used as the slot number: 1 picks slot 1 and any other value picks slot 2.
	/// _equipmentBasic becomes whatever that slot currently holds, and the change-stat box then
	/// opens in equip mode.
	/// </summary>
	void OnSelectSlot(ViewerCardInfo _viewerInfodata)
	{
		_viewerCardInfo = _viewerInfodata;

		if(_viewerCardInfo.GetCount() == 1)
			_equipmentBasic = EquipmentInfoData.GetEquipmentByCode(_charInvenBasic.GetSlot1());
		else
			_equipmentBasic = EquipmentInfoData.GetEquipmentByCode(_charInvenBasic.GetSlot2());

		
			_equipState = CharEquipmentState.CES_EQUIP;
		GetFindObject();

		_objectEquipmentChangeStatMessageBox.SetActive(true);
		_objectEquipmentChangeStatMessageBox.SendMessage( "SetEventTrigger", gameObject);
		_objectEquipmentChangeStatMessageBox.SendMessage( "SetEquipmentChangeState", _viewerCardInfo);
		_objectEquipmentChangeStatMessageBox.SendMessage( "SelectChangeType", _equipState);
	}

	/// <summary>
	/// In equip mode, the inventory index is written into the viewer info as the other index before
	/// the save request, so the request carries the new item. In detach mode, a nonzero detach cost
	/// larger than the player's gold opens the gold shop prompt, and no request is sent.
	/// </summary>
	void OnMsgOk()
	{
		if(_equipState == CharEquipmentState.CES_EQUIP)
		{
			_viewerCardInfo.SetOtherInvenIndex(_equipInvenBasic.GetIndex());
			WebServerModule.instance.Request(new CharEquipmentSave(_viewerCardInfo, gameObject, OnCompleteEquipmentSave));
		}
		else if(_equipState == CharEquipmentState.CES_DETACH)
		{
			if (_equipmentBasic != null && _equipmentBasic.GetEquipGrowthBasic()._detachGoldValue != 0)
			{
				if (UserDataManager.UserData.GetGold() < _equipmentBasic.GetEquipGrowthBasic()._detachGoldValue)
				{
					if(FindObjectManager.instance != null)
						FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(ShopTabType.STY_GOLD, gameObject, "ShopMoveCompleteFuc"));
					return;
				}
			}

			WebServerModule.instance.Request(new CharEquipmentDetach(_viewerCardInfo, OnCompleteEquipmentDetach));
		}
	}

	void OnMsgX()
	{
	}
	/// <summary>
	/// Replacing a worn item means a detach followed by a save. This runs the same gold check
	/// first: a cost of 0 skips the check, while a cost of 500 with 300 gold opens the shop prompt
	/// and stops. Otherwise the detach completes in OnChangeDetachComplete.
	/// </summary>
	void OnChangeOk()
	{
		if (_equipmentBasic != null && _equipmentBasic.GetEquipGrowthBasic()._detachGoldValue != 0)
		{
			if (UserDataManager.UserData.GetGold() < _equipmentBasic.GetEquipGrowthBasic()._detachGoldValue)
			{
				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(ShopTabType.STY_GOLD, gameObject, "ShopMoveCompleteFuc"));
				return;
			}
		}
		WebServerModule.instance.Request(new CharEquipmentDetach(_viewerCardInfo, OnChangeDetachComplete) );
	}

	/// <summary>
	/// Clears the slot locally by writing index 0, then saves the new item. If the local write
	/// fails, it resets and refreshes without saving.
	/// </summary>
	void OnChangeDetachComplete()
	{
		if(CharInvenManager.SetEquipSlotItem(_charInvenBasic.GetIndex(), 0, (byte)_viewerCardInfo.GetCount()) == true)
		{
			WebServerModule.instance.Request(new CharEquipmentSave(_viewerCardInfo, gameObject, OnCompleteEquipmentSave));
		}
		else
		{
			Debug.LogError("EquipmentWindow : OnChangeDetachComplete Error, fail of CharSlotSetting");
			Init();
			EquipmentResultUpdate();
		}
	}

	/// <summary>
	/// Runs after the shop prompt. It closes the viewer and closes the slot selection window if
	/// that window is still showing.
	/// </summary>
	void ShopMoveCompleteFuc()
	{
		if(FindObjectManager.instance != null)
			FindObjectManager.instance.CloseViewer();

		if (_objectEquipSlotSelectWindow != null && _objectEquipSlotSelectWindow.activeInHierarchy)
			_objectEquipSlotSelectWindow.SendMessage("OnClose");
	}

    void OnCompleteEquipmentSave()
    {
 		// Writes the inventory index into the slot given by GetCount, cast to a byte. The viewer
 		// closes only when this succeeds, but the reset and refresh below run either way.
 		if(CharInvenManager.SetEquipSlotItem(_charInvenBasic.GetIndex(), _equipInvenBasic.GetIndex(), (byte)_viewerCardInfo.GetCount()) == true)
		{
			if(FindObjectManager.instance != null)
				FindObjectManager.instance.CloseViewer();
		}
		else
		{
			Debug.LogError("EquipmentWindow : OnCompleteEquipmentSave Error, fail of CharSlotSetting");
		}
		Init();
		EquipmentResultUpdate();
     }

	void OnCompleteEquipmentDetach()
	{
		// Index 0 empties the slot. On success, a confirmation message is shown and the viewer
		// closes.
		if(CharInvenManager.SetEquipSlotItem(_charInvenBasic.GetIndex(), 0, (byte)_viewerCardInfo.GetCount()) == true)
		{
            if (FindObjectManager.instance != null)
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1434), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			if(FindObjectManager.instance != null)
				FindObjectManager.instance.CloseViewer();

		}
		else
		{
			Debug.LogError("EquipmentWindow : OnCompleteEquipmentDetach Error, fail of CharSlotSetting");
		}
		Init();
		EquipmentResultUpdate();
	}

	/// <summary>
	/// Refreshes only the windows that were found and are active. The Unity bool check on the
	/// objects also skips destroyed objects. The soul item window always gets 0 as its character
	/// index.
	/// </summary>
	void EquipmentResultUpdate()
	{
		GetFindObject();

		if (_objectCharCardWindow && _objectCharCardWindow.activeSelf)
		{
			_objectCharCardWindow.SendMessage("UpdateCharAbilltyData");
		}

		if (_objectEquipmentWindow && _objectEquipmentWindow.activeSelf)
		{
			_objectEquipmentWindow.SendMessage("UpdateInven");
			_objectEquipmentWindow.SendMessage("UpdateCharacterViewer", _viewerCardInfo.GetCount());
		}

		if (_objectCharInventoryWindow && _objectCharInventoryWindow.activeInHierarchy)
		{
			_objectCharInventoryWindow.SendMessage("UpdateGridItem");
		}

		if (_objectSoulItemWindow && _objectSoulItemWindow.activeInHierarchy)
		{
			int charIndex = 0;

			_objectSoulItemWindow.SendMessage("UpdateInven");
			_objectSoulItemWindow.SendMessage("UpdateCharacterViewer", charIndex);	
			
		}

		// Closes the slot selection window if it is still open after an equip or detach.
		if (_objectEquipSlotSelectWindow.activeInHierarchy)
		{
			_objectEquipSlotSelectWindow.SendMessage("OnClose");
		}
		
	}

	void OnErrorEquipmentSave()
	{
		
		_objectMessageBox.SetActive(true);
		_objectMessageBox.SendMessage( "SetMessageBox", new MessageBoxData( LocalTextData.GetLocalText( 375 ), null, MsgBoxType.MSG_BASE, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
	}

	/// <summary>
	/// Links to chat only for inventory equipment, and only when a ChannelManager exists; worn
	/// equipment has no inventory record here.
	/// </summary>
	public void OnClickChat()
	{
		if (_equipInvenBasic == null)
			return;

		if (ChannelManager.instance == null)
			return;

		ChannelManager.instance.SetLinkItemByEquipment(new EquipmentExtendsData(_equipInvenBasic.GetCode()));
	}

	public void OnClickSmelting()
	{
		EquipmentBasic equipmentBasic = null;

		if ( _equipInvenBasic != null )
		{
			equipmentBasic = _equipInvenBasic.GetBasic();
		}
		else
		{
			equipmentBasic = _equipmentBasic;
		}


		if(equipmentBasic != null)
		{
			// When options are not open, a message is shown and the window does not open.
			// Otherwise the smelting window gets the viewer info and the viewer closes.
			if (!equipmentBasic._subBasic.IsOpenOptions())
			{
				if (FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2598), null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				return;
			}
			else
			{
				GetFindObject();

				if (_objectEquipSmeltingWindow == null)
					return;

				_objectEquipSmeltingWindow.SetActive(true);
				_objectEquipSmeltingWindow.SendMessage("SetEquipmentSmeltingWindow", _viewerCardInfo);
				if (FindObjectManager.instance != null)
					FindObjectManager.instance.CloseViewer();
			}
		}
	}
}
