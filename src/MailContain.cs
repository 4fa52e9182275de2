/*
 * Runs the mail window's detail pane and the receiving of mail items. It is driven by messages.
 * The inventory list sends a selected mail here, and SelectMailDataBasic shows a preview viewer
 * chosen by the item's element type. Viewers are created on demand and cached by type index. To
 * receive one mail or all of them, the code clears the shared _goodsList and sends a server
 * request. AddResultRandomGoods fills the list, and the completion callback then shows the
 * results, deletes the received mails from MailManager and refreshes the inventory list.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailContain : MonoBehaviour {

	public GameObject			_objectAllReciveResultModal;
	public GameObject			_objectRandomBoxUseWindow;
	public GameObject			_objectInventory;
	public UILabel				_labelArchiveText;
	public GameObject			_objectMessageBox;

	private MailDataBasic		_itemBasic;
	private List<uint>			_mailIndexList;
	private List<RandomGoodsBasic> _goodsList = new List<RandomGoodsBasic>();

	/// <summary>
	/// Viewer prefab names indexed by ItemInvenGridViewType. An empty entry means that type has no
	/// viewer, and GetViewer returns null for it.
	/// </summary>
	private string[]			_stringItemViewerName = 
		new string[(int)ItemInvenGridViewType.IIGVT_MAX_COUNT] {
		string.Empty,
		"CharacterViewer",
		"EquipmentViewer",
		string.Empty,
		string.Empty,
		"RandomBoxViewer",
		"ResourcesViewer",
		"CurrencyViewer",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		"CostumeViewer",
		string.Empty,
		string.Empty,
		"SoulItemViewer",
		string.Empty
	};

	/// <summary>
	/// Cache of created viewers, using the same indexing as the name table. A null slot means that
	/// viewer has not been created yet.
	/// </summary>
	private GameObject[]		_objectViewer = new GameObject[(int)ItemInvenGridViewType.IIGVT_MAX_COUNT];

	/// <summary>
	/// Creates the viewer on its first request, under this transform at a fixed local position, and
	/// reuses it after that. It returns null when the interface prefabs are unavailable or the type
	/// has no name, so every caller checks for null. For example, GetViewer(7) loads
	/// "Prefabs/ViewerGUI/CurrencyViewer" once and returns the same object on later calls.
	/// </summary>
	private GameObject			GetViewer(int _type) {
		if(_objectViewer[_type] == null) {
			if(GameUtil.InterfacePrefabs() == null) return null;
			if(string.IsNullOrEmpty(_stringItemViewerName[_type])) return null;
			_objectViewer[_type] = GameUtil.GetPrefabs("Prefabs/ViewerGUI/" + _stringItemViewerName[_type], transform);
			_objectViewer[_type].transform.localPosition = new Vector3(-335, 6, 0);
		}

		return _objectViewer[_type];
	}

	/// <summary>
	/// Only hides the viewers; the cached instances stay alive so they can be shown again.
	/// </summary>
	private void				AllClearViewer() {
		for(int i = 0; i < (int)ItemInvenGridViewType.IIGVT_MAX_COUNT; ++i) {
			if(_objectViewer[i] == null) continue;
			_objectViewer[i].SetActive(false);
		}
	}

	private void				RenewalTextBar() {
        
        string strText = string.Empty;
        strText = string.Format("{0}/{1}", MailManager.GetMailList().Count, GameDefaultData.Data._limitMailMaxCount);
		_labelArchiveText.text = strText;

	}

	/// <summary>
	/// Returns early when LoadingManager reports no level change, which leaves the viewers and sub
	/// windows as they were.
	/// </summary>
	private void				OnDisable() {
		// 로비 갔다 오는경우를 제외
		if(LoadingManager.IsNotChangeLevel() == true) return;

		AllClearViewer();

		_objectRandomBoxUseWindow.SetActive(false);
		_objectInventory.SetActive(false);
	}

	private void				SelectWindow() {
		_objectInventory.SetActive(true);
		RenewalTextBar();
	}

	private void				UnSelectWindow() {
		AllClearViewer();

		_objectRandomBoxUseWindow.SetActive(false);
		_objectInventory.SetActive(false);
	}

	/// <summary>
	/// Receives the mail selected in the inventory; null empties the pane. The mail is stored
	/// before any check, so OnItemUse can still receive it even when its data lookup fails. Every
	/// path hides the previous viewers first, so at most one viewer is shown.
	/// </summary>
	private void				SelectMailDataBasic(MailDataBasic _mailInvenBasic) {
		_itemBasic = _mailInvenBasic;

		if(_itemBasic == null) {
			AllClearViewer();
			return;
		}

		AllClearViewer();

		// When an item code is unknown, the case logs it and returns with nothing shown. Element
		// types with no case here also show no viewer.
		ElementType		nType = (ElementType)_itemBasic.GetItemType();
		switch(nType) {
		case ElementType.ET_RANDOM_BOX : {
				RandomBoxBasic		randomBox = RandomBoxData.GetRandomBoxBasic(_itemBasic.GetItemCode());
				if(randomBox == null) {
					GameUtil.Log("mail randombox null :" + _itemBasic.GetItemCode());
					return;
				}

				GameObject			objectGUI = GetViewer(5);
				if(objectGUI != null) {
					objectGUI.SetActive(true);
					objectGUI.SendMessage("SetRandomBoxBasic", randomBox);
				}


			} break;
		case ElementType.ET_RESOURCES : {
				ResourcesBasic		resourcesBasic = ResourcesData.GetResourcesBasicByCode(_itemBasic.GetItemCode());
				if(resourcesBasic == null) {
					GameUtil.Log("mail resourcesBasic :" + _itemBasic.GetItemCode());
					return;
				}

				GameObject			objectGUI = GetViewer(6);
				if(objectGUI != null) {
					objectGUI.SetActive(true);
					objectGUI.SendMessage("SetResourcesBasic", resourcesBasic);
					objectGUI.SendMessage("SetItemCount", _itemBasic.GetItemCount());
				}
			} break;
		case ElementType.ET_CHAR : {
				CharBasic			charBasic = CharInfoData.GetCharBasicByCode(_itemBasic.GetItemCode());
				if(charBasic == null) {
					GameUtil.Log("mail char null :" + _itemBasic.GetItemCode());
					return;
				}

				GameObject			objectGUI = GetViewer(1);
				if(objectGUI != null) {
					objectGUI.SetActive(true);
					objectGUI.SendMessage("SetViewerType", GameUtil.ParseInt(5));
					objectGUI.SendMessage("SetOtherCharBasic", charBasic);
				}
			} break;
		case ElementType.ET_EQUIP : {
				EquipmentBasic		equipmentBasic = EquipmentInfoData.GetEquipmentByCode(_itemBasic.GetItemCode());
				if(equipmentBasic == null) {
					GameUtil.Log("mail equipment null :" + _itemBasic.GetItemCode());
					return;
				}

				GameObject			objectGUI = GetViewer(2);
				if(objectGUI != null) {
					objectGUI.SetActive(true);
					objectGUI.SendMessage("SetEquipmentBasic", equipmentBasic);
				}
			} break;
		case ElementType.ET_COSTUME : {
				CostumeBasic	costumeBasic = CostumeData.GetCostumeBasicByCostumeCode(_itemBasic.GetItemCode());
				if(costumeBasic == null) {
					GameUtil.Log("mail costume null :" + _itemBasic.GetItemCode());
					return;
				}

				GameObject			objectGUI = GetViewer(16);
				if(objectGUI != null) {
					objectGUI.SetActive(true);
					objectGUI.SendMessage("SetCharaterImage", costumeBasic);
				}
		} break;
		case ElementType.ET_SOUL_ITEM:
			// Soul items are wrapped straight from the item code. A null basic means the code did
			// not resolve.
			SoulItemExtendsData soulItemData = new SoulItemExtendsData(_itemBasic.GetItemCode());
			if(soulItemData.GetBasic() == null) {
				GameUtil.Log("mail soulItem null" + _itemBasic.GetItemCode());
				return;
			}

			GameObject			objectGUI4 = GetViewer(19);
			if(objectGUI4 != null) {
				objectGUI4.SetActive(true);
				objectGUI4.SendMessage("SetSoulItemExtendData", soulItemData);
			}
			break;
		// All currency kinds share the currency viewer slot, which receives the type and count
		// together.
		case ElementType.ET_DUELSWORD :
		case ElementType.ET_GOLD :
		case ElementType.ET_JEWELRY :
		case ElementType.ET_ESCORTSTONE :
		case ElementType.ET_ENERGY :
		case ElementType.ET_MOVEMENT :
		case ElementType.ET_MEDAL :
		case ElementType.ET_HONORPOINT :
		case ElementType.ET_ARENASWORD :
		case ElementType.ET_NEWSTAR_DUELSWORD :
		case ElementType.ET_MONSTER_HORN  : {
				GameObject			objectGUI = GetViewer(7);
				if(objectGUI != null) {
					objectGUI.SetActive(true);
					objectGUI.SendMessage("SetCurrencyData", new CurrencyIconData(_itemBasic.GetItemType(), _itemBasic.GetItemCount()));
				}
			} break;
		}
	}

	private void				EmptyMail() {
		_itemBasic = null;

		AllClearViewer();
	}

	/// <summary>
	/// Receives the mail currently shown in the pane; does nothing when no mail is selected.
	/// </summary>
	private void				OnItemUse() {
		if(_itemBasic == null) return;
		RecvMailItem(_itemBasic);
	}

	/// <summary>
	/// Checks inventory capacity before any request, but only for random boxes, characters,
	/// equipment and soul items. If the capacity manager exists and reports no room, the receive
	/// stops there. Other types, or a missing manager, skip the check.
	/// </summary>
	private void				RecvMailItem(MailDataBasic _mailInvenBasic) {
		ElementType		nType = (ElementType)_mailInvenBasic.GetItemType();
		switch(nType) {
		case ElementType.ET_RANDOM_BOX : {
			RandomBoxBasic basic = RandomBoxData.GetRandomBoxBasic(_mailInvenBasic.GetItemCode());
			if (InventoryMaxCheckManager.instance && !InventoryMaxCheckManager.instance.IsOpenAbleByRandomBoxBasic(basic, false)) return;
			} break;
		case ElementType.ET_CHAR :
			if (InventoryMaxCheckManager.instance && !InventoryMaxCheckManager.instance.IsOpenAbleChar(1, false)) return;
			break;
		case ElementType.ET_EQUIP :
			if (InventoryMaxCheckManager.instance && !InventoryMaxCheckManager.instance.IsOpenAbleEquip(1, false)) return;
			break;
		case ElementType.ET_SOUL_ITEM:
			if (InventoryMaxCheckManager.instance && !InventoryMaxCheckManager.instance.IsOpenAbleSoulItem(1, false)) return;
			break;
		}

		// Clears the goods from any earlier receive, so the completion shows only what this mail
		// grants.
		_goodsList.Clear();
		WebServerModule.instance.Request(new MailInvenRecv( _mailInvenBasic.GetIndex(), gameObject, OnMailRecvComplete));
	}

	/// <summary>
	/// Appends one granted item. Items build up until the next receive clears the list.
	/// </summary>
	private void				AddResultRandomGoods(RandomGoodsBasic _basic){		
		_goodsList.Add(_basic);		
	}

	/// <summary>
	/// Refreshes the count bar and shows a message box. It then hides the viewers and asks the
	/// inventory for a full rebuild, which moves the selection back to the first mail.
	/// </summary>
	private void				OnDeleteMailInven() {
		RenewalTextBar();

		_objectMessageBox.SetActive(true);
		_objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(
				LocalTextData.GetLocalText(1049), null, MsgBoxType.MSG_BASE, 0.0f,
				MsgCommandType.MCT_NONE, string.Empty, string.Empty,"GUI1*textbar_char1"));

		AllClearViewer();
		_objectInventory.SendMessage("AllUpdateMailInven");
	}

	/// <summary>
	/// Runs after a single receive completes. It reads the type and index from _itemBasic, the
	/// current selection. A random box plays its opening again in the random box window, in this
	/// order: a virtual one-item box built from the box code, each collected item, then the
	/// open-complete message. Other types open the result modal only when goods were collected.
	/// </summary>
	private void				OnMailRecvComplete() {
		if(_itemBasic == null) return;

		ElementType		nType = (ElementType)_itemBasic.GetItemType();

		switch(nType) {
		case ElementType.ET_RANDOM_BOX : {
			_objectRandomBoxUseWindow.SetActive(true);
			_objectRandomBoxUseWindow.SendMessage("SetCallWindow", gameObject);
			_objectRandomBoxUseWindow.SendMessage("UseVirtualRandomBox", new ItemInvenBasic(0,_itemBasic.GetItemCode(),1, 0, 1));

			for(int i = 0; i < _goodsList.Count; i++)
			{
				_objectRandomBoxUseWindow.SendMessage("AddResultRandomBox", _goodsList[i]);
			}

			_objectRandomBoxUseWindow.SendMessage("OnRandomBoxOpenComplete");
			}break;
		default :
			{
				if(_goodsList.Count > 0)
				{
					_objectAllReciveResultModal.SetActive(true);
					_objectAllReciveResultModal.SendMessage("SetAllReciveResult", _goodsList);	// 모든 받은 아이템 출력
				}

			}break;
		}

		// The pending request count is read before the mail is deleted. If it was zero and the
		// deletion makes it nonzero, a new mail list request is sent starting from the last mail
		// index, and the refresh waits for that callback. Otherwise the refresh runs at once.
		int i_nRequestCount = MailManager.GetRequestCount();
		MailManager.DeleteMailList(_itemBasic.GetIndex());

		// 모든 수신 예약한 메일의 리스트가 마지막 요청이 완료 된 다음
		if(i_nRequestCount == 0 && MailManager.GetRequestCount() != 0) {
			WebServerModule.instance.Request(new MailInvenRequest(MailManager.GetLastMailIndex(), OnCompleteReciveAfterMailInvenRequest));
		}
		else {
			OnCompleteReciveAfterMailInvenRequest();
		}
	}

	/// <summary>
	/// Updates the count bar and asks the inventory for a refresh that keeps the current selection,
	/// after clamping it into range.
	/// </summary>
	private void				OnCompleteReciveAfterMailInvenRequest() {
		RenewalTextBar();

		_objectInventory.SendMessage("UpdateMailInven");
	}

	private void				CloseRandomBoxUseWindow() {
		_objectRandomBoxUseWindow.SetActive(false);
	}

	/// <summary>
	/// Receives, in one request, every mail that MailManager reports as receivable. Nothing is sent
	/// when the mailbox is empty or when no mail is receivable. _mailIndexList is kept so the
	/// completion deletes exactly the mails that were requested.
	/// </summary>
	public void					ButtonClickReciveAll() {
		if(MailManager.GetMailList().Count == 0) return;

		_mailIndexList = MailManager.GetAllReciveAbleList();

		if(_mailIndexList.Count > 0) {
			_goodsList.Clear();
			WebServerModule.instance.Request(new MailInvenRecvAll(_mailIndexList, gameObject, OnCompleteAllReciveRequest));		// 한번에 다 받아온다
		}
	}

	/// <summary>
	/// Shows the combined results, deletes each requested mail, and then applies the same follow-up
	/// request rule as a single receive.
	/// </summary>
	private void				OnCompleteAllReciveRequest() {
		if(_goodsList.Count > 0)
		{
			_objectAllReciveResultModal.SetActive(true);
			_objectAllReciveResultModal.SendMessage("SetAllReciveResult", _goodsList);	// 모든 받은 아이템 출력
		}

		int i_nRequestCount = MailManager.GetRequestCount();

		for (int i = 0, max = _mailIndexList.Count; i < max; ++i) {
			MailManager.DeleteMailList(_mailIndexList[i]);
		}

		// 모든 수신 예약한 메일의 리스트가 마지막 요청이 완료 된 다음
		if(i_nRequestCount == 0 && MailManager.GetRequestCount() != 0) {
			WebServerModule.instance.Request(new MailInvenRequest(MailManager.GetLastMailIndex(), OnCompleteAllReciveAfterMailInvenRequest));
		}
		else {
			OnCompleteAllReciveAfterMailInvenRequest();
		}
	}

	/// <summary>
	/// Unlike the single-receive path, this asks for a full rebuild, so the selection returns to
	/// the first mail.
	/// </summary>
	private void				OnCompleteAllReciveAfterMailInvenRequest() {
		RenewalTextBar();
		_objectInventory.SendMessage("AllUpdateMailInven");
	}
}
