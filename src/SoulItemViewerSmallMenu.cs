/*
 * Drives the small action menu shown beside a soul item card viewer. SetSmallMenu reads a
 * ViewerCardInfo, resolves the character inventory entry and the soul item inventory entry it
 * points to, and picks a SoulItemMenuType that decides which buttons are visible. Button handlers
 * open other windows found through FindObjectManager and pass them this gameObject by SendMessage,
 * so those windows can call back OnSelectSlot, OnMsgOk, OnMsgX or OnChangeOk. Equip and detach go
 * through a confirmation box, then a WebServerModule request whose completion callback writes the
 * slot into CharInvenManager, clears cached references with Init and refreshes whichever windows
 * are open. _viewerCardInfo, _soulItemInvenBasic, _soulItemBasic and _equipState carry state
 * between these steps, so SetSmallMenu must have run before any button handler.
 */
using UnityEngine;

public class SoulItemViewerSmallMenu : MonoBehaviour {

	//------------------------------------------------------------------------
	GameObject _objectSoulItemLevelupWindow;
	/// <summary>
	/// Window references start unset and are filled lazily by name in GetFindObject.
	/// </summary>
	GameObject _objectSoulItemWindow;
	GameObject _objectSoulItemSlotSelectWindow;
	GameObject _objectSoulItemCharSelectWindow;
	GameObject _objectCharCardWindow;
	GameObject _objectEquipmentWindow;

	/// <summary>
	/// Public, but GetFindObject still looks it up by name when nothing was assigned in the
	/// inspector.
	/// </summary>
	public GameObject _objectChangeStatMessageBox;

	public GameObject _objectDetachEquip;
	public GameObject _objectUpgrade;
	public GameObject _objectEquipedButton;
	public GameObject _objectCharSelectEquipedButton;
	public GameObject _objectUpgradeDisable;
	public GameObject _objectChatButton;
	public GameObject _objectLockButton;
	public GameObject _objectDummyButton;

	public UILabel _labelEquipedButton;

	/// <summary>
	/// The white gradient pair marks the equip label when the viewed character can use the item;
	/// the red pair marks it when the character can't.
	/// </summary>
	public Color _whiteTop;
	public Color _whiteBot;
	public Color _redTop;
	public Color _redBot;

	/// <summary>
	/// Sprite names sent to the lock button through ChangeSpriteByName.
	/// </summary>
	public string _stringLock;
	public string _stringUnLock;

	//------------------------------------------------------------------------
	ViewerCardInfo _viewerCardInfo;
	/// <summary>
	/// Set by OnClickDetachEquip or OnSelectSlot and read later by OnMsgOk to choose between a
	/// mount request and a detach request.
	/// </summary>
	CharEquipmentState _equipState;

	CharInvenBasic _charInvenBasic;
	SoulItemInvenBasic _soulItemInvenBasic;

	/// <summary>
	/// Assigned only on the two SIMT_CHANGE paths of SetSmallMenu. OnClickDetachEquip does nothing
	/// while it is null, so detach is offered only for an item already worn by the viewed
	/// character.
	/// </summary>
	SoulItemBasic _soulItemBasic;

	//------------------------------------------------------------------------
	void Init(){

		// Clears only the resolved references. _viewerCardInfo and _equipState survive, which
		// SoulItemResultUpdate relies on after the completion callbacks call Init.
		_charInvenBasic = null;
		_soulItemInvenBasic = null;
		_soulItemBasic = null;
	}

	void SetSmallMenu(ViewerCardInfo _viewerInfodata){

		// Resets first so references from a previously viewed card can't leak into this menu.
		Init ();

		_viewerCardInfo = _viewerInfodata;

		_charInvenBasic = CharInvenManager.GetCharInvenByIndex( _viewerCardInfo.GetCharInvenIndex() );

		// Both indexes zero means there is nothing to act on, so every button stays hidden.
		if( _viewerCardInfo.GetCharInvenIndex() == 0 && _viewerCardInfo.GetOtherInvenIndex() == 0 ) {
			SetMenuButton (SoulItemMenuType.SIMT_DISPLAY);
		}
		else if (_viewerCardInfo.GetOtherInvenIndex() != 0) {

			// A nonzero other index names a soul item inventory entry directly. An entry that
			// can't be resolved, or that has no basic data, hides the whole menu.
			_soulItemInvenBasic = SoulItemInvenManager.GetTotalSoulItemInvenByIndex( _viewerCardInfo.GetOtherInvenIndex() );

			if( _soulItemInvenBasic == null) {
				GameUtil.Log("_soulItemInvenBasic null : " + _viewerCardInfo.GetOtherInvenIndex() );
				gameObject.SetActive(false);
				return;
			}

			if( _soulItemInvenBasic.GetBasic() == null) {
				GameUtil.Log("_soulItemInvenBasic null : " + _viewerCardInfo.GetOtherInvenIndex() );
				gameObject.SetActive(false);
				return;
			}


			// A usable character is in context, so the item's relation to that character decides
			// the menu type.
			if( _charInvenBasic != null && _charInvenBasic.GetCharBasic() != null ) {
				// Equip target charactor "Select" Char Card
				if (_soulItemInvenBasic.GetUsingCharIndex() == _charInvenBasic.GetIndex()) {
					SetMenuButton (SoulItemMenuType.SIMT_CHANGE);
					// Assigning this after SetMenuButton is what enables OnClickDetachEquip for
					// this card.
					_soulItemBasic = _soulItemInvenBasic.GetBasic();
				}
				// no Equiped State && Mountable characttor Select Char Card
				else if (_soulItemInvenBasic.GetUsingCharIndex () == 0) {
					SetMenuButton (SoulItemMenuType.SIMT_NEW);
					// Only the label colour and text change here. The button stays clickable, and
					// OnClickEquipped repeats the same usability check before it acts.
					SetIsMountableEquip (_soulItemInvenBasic.GetBasic ().IsUseAbleByUnicode(_charInvenBasic.GetCharBasic().GetUniqueCode()));
				}
				// other equiped, No dispatch char
				else {
					// The item is worn by a different character, so every button stays hidden.
					SetMenuButton (SoulItemMenuType.SIMT_DISPLAY);
					GameUtil.Log(" other Char Equiped SoulItemUsingCharIndex :  " + _soulItemInvenBasic.GetUsingCharIndex() );
				}
				
			} 
			// SoulItemInventory Select
			else {
				// can't touch
				SetMenuButton (SoulItemMenuType.SIMT_SOUL_ITEM_INVENTORY);
				// Reached when no character with basic data was resolved. With _charInvenBasic
				// null, OnClickEquipped opens the character select window instead of the slot
				// window.
				return;
			}

		}
		// SoulItemInventory Select
		// _soulItemBasic set null
		// Equip target charactor "Select" Char Card
		else {
			// Other index zero with a character index means a character's slot was clicked, and
			// GetCount is the slot number. A count of 1 or 2 picks that slot, and any other value
			// falls to slot 3, e.g. a count of 0 or 4 reads GetSoulItem3.
			int _tempFullCode = 0;
			if( _viewerCardInfo.GetCount() == 1 ) {
				SoulItemExtendsData _itemSlot = _charInvenBasic.GetSoulItem1();
				_tempFullCode = _itemSlot.GetFullCode();
			}
			else if( _viewerCardInfo.GetCount() == 2 ) {
				SoulItemExtendsData _itemSlot = _charInvenBasic.GetSoulItem2();
				_tempFullCode = _itemSlot.GetFullCode();
			}
			else {
				_tempFullCode = _charInvenBasic.GetSoulItem3().GetFullCode();
			}

			// Finds the inventory entry worn by this character with that full code. If none
			// exists, the menu is hidden.
			_soulItemInvenBasic = SoulItemInvenManager.GetSoulItemInvenByUseing( _charInvenBasic.GetIndex(), _tempFullCode );

			if(_soulItemInvenBasic == null ) {
				GameUtil.Log("_soulItemInvenBasic null : charIndex : " + _charInvenBasic.GetIndex() + " slot :" + _viewerCardInfo.GetCount() );
				gameObject.SetActive(false);
				return;
			}

			SetMenuButton(SoulItemMenuType.SIMT_CHANGE );

			// display _soulItemBasic for item code to level
			if( _charInvenBasic != null){
				// Integer division drops the last two decimal digits of the viewer's code before
				// the lookup, e.g. 12345 becomes 123.
				_soulItemBasic = SoulItemInfoData.GetSoulItemBasicByCode(_viewerInfodata.GetCode()/100);
			}

		}
		
	}

	/// <summary>
	/// All eight buttons are hidden first, so each menu type starts from the same clean set and
	/// SIMT_DISPLAY ends with nothing shown. The lock button is activated before SetLockButtonState
	/// runs because that method returns early while the button is inactive.
	/// </summary>
	void SetMenuButton( SoulItemMenuType _type ){
		_objectDetachEquip.SetActive (false);
		_objectEquipedButton.SetActive (false);
		_objectCharSelectEquipedButton.SetActive (false);
		_objectUpgrade.SetActive (false);
		_objectUpgradeDisable.SetActive (false);
		_objectChatButton.SetActive (false);
		_objectLockButton.SetActive (false);
		_objectDummyButton.SetActive (false);

		switch(_type){
		
			case SoulItemMenuType.SIMT_NEW:
				_objectUpgrade.SetActive (true);
				_objectEquipedButton.SetActive (true);
				_objectLockButton.SetActive (true);
				_objectDummyButton.SetActive (true);
				
				// CheckAbleUpgrade can only switch the disabled overlay on. Turning it off is left
				// to the reset above.
				CheckAbleUpgrade();
				// set LockButton
				SetLockButtonState(_soulItemInvenBasic.GetState());
			break;
			
			// Same as SIMT_NEW except that detach replaces equip, because the item is already on
			// this character.
			case SoulItemMenuType.SIMT_CHANGE:
				_objectUpgrade.SetActive (true);
				_objectDetachEquip.SetActive (true);
				_objectLockButton.SetActive (true);
				_objectDummyButton.SetActive (true);
				
				CheckAbleUpgrade();
				// set LockButton
				SetLockButtonState(_soulItemInvenBasic.GetState());
				break;

			case SoulItemMenuType.SIMT_DISPLAY:
			break;

			// Inventory view: the equip button here is the character-select variant, and a chat
			// link button is added.
			case SoulItemMenuType.SIMT_SOUL_ITEM_INVENTORY:
				_objectUpgrade.SetActive (true);
				_objectCharSelectEquipedButton.SetActive (true);
				_objectChatButton.SetActive (true);
				_objectLockButton.SetActive (true);
				
				CheckAbleUpgrade();
				// set LockButton
				SetLockButtonState(_soulItemInvenBasic.GetState());
			break;
			
			default:
			break;
			
		}
	}

	// CheckAbleUpgrade 확인
	void CheckAbleUpgrade(){
		// Prefers the inventory entry and its level. Without one, the showcase basic is tested at
		// level 0, so it counts as maxed only when IsMaxLevel(0) holds.
		SoulItemBasic _targetBasic = null;
		int _currentLevel = 0;

		// from inventory
		if( _soulItemInvenBasic != null) {
			_targetBasic = _soulItemInvenBasic.GetBasic();
			_currentLevel = _soulItemInvenBasic.GetLevel();
		}
		// from showcase
		else {
			_targetBasic = _soulItemBasic;
		}

		if (_targetBasic != null && _targetBasic.IsMaxLevel( _currentLevel )) {
			_objectUpgradeDisable.SetActive (true);

		}

	}

	// _is mountable character
	void SetIsMountableEquip(bool _is){
		// Text ids are looked up through LocalTextData. 6621 goes with the usable colours and 6620
		// with the unusable ones.
		if( _is ) {
			_labelEquipedButton.gradientTop = _whiteTop;
			_labelEquipedButton.gradientBottom = _whiteBot;
			_labelEquipedButton.text = LocalTextData.GetLocalText(6621);
		}
		else {
			_labelEquipedButton.gradientTop = _redTop;
			_labelEquipedButton.gradientBottom = _redBot;
			_labelEquipedButton.text = LocalTextData.GetLocalText(6620);
		}
	}

	// ------------------------------------------------------------------
	void GetFindObject(){
		
		// Each name is searched only while its field is null, so repeated calls are cheap and an
		// inspector-assigned message box is kept. With no FindObjectManager instance, every field
		// keeps its current value.
		if (FindObjectManager.instance != null) {
			if (_objectSoulItemWindow == null) {
				_objectSoulItemWindow = FindObjectManager.instance.GetObject ("SoulItemWindow");
			}

			if (_objectSoulItemLevelupWindow == null) {
				_objectSoulItemLevelupWindow = FindObjectManager.instance.GetObject ("SoulItemGrowWindow - Modal");
			}

			if (_objectSoulItemSlotSelectWindow == null) {
				_objectSoulItemSlotSelectWindow = FindObjectManager.instance.GetObject ("SoulItemSlotSelectWindow");
			}

			if (_objectSoulItemCharSelectWindow == null) {
				_objectSoulItemCharSelectWindow = FindObjectManager.instance.GetObject ("SoulItemCharSelectWindow");
			}

			if (_objectCharCardWindow == null) {
				_objectCharCardWindow = FindObjectManager.instance.GetObject ("CharCardWindow");
			}
			
			if (_objectChangeStatMessageBox == null) {
				_objectChangeStatMessageBox = FindObjectManager.instance.GetObject ("EquipmentChangeStatMessageBox");
			}

			if (_objectEquipmentWindow == null) {
				_objectEquipmentWindow = FindObjectManager.instance.GetObject ("EquipmentWindow");
			}
			
		}
		
	}

	#region Call from button
//-------------------------------------------------------------------------

	// current Char Unequip SoulItem
	public void OnClickDetachEquip(){
		// 현재 캐릭터에 장비된 영혼석을 장비해제 한다
		
		if( _soulItemBasic != null ) {
			// Remembered so that the confirmation's OnMsgOk sends a detach request.
			_equipState = CharEquipmentState.CES_DETACH;
			
			GetFindObject();
			
			// The box is activated before the messages are sent. It receives this gameObject as
			// its event trigger, along with the viewer info and the change type.
			_objectChangeStatMessageBox.SetActive(true);
			_objectChangeStatMessageBox.SendMessage("SetEventTrigger", gameObject);
			_objectChangeStatMessageBox.SendMessage("SetEquipmentChangeState", _viewerCardInfo);
			_objectChangeStatMessageBox.SendMessage("SelectChangeType", _equipState);
		}
		
	}

	// 장비 승급
	public void OnClickUpgrade(){

		SoulItemBasic _targetBasic = null;

		// inventory open
		if( _soulItemInvenBasic == null ) {
			// Each failed precondition shows a message box, if a manager exists, and stops. Only
			// an item below max level reaches the growth window.
			if(FindObjectManager.instance ) {
				FindObjectManager.instance.SetMessageBox(new MessageBoxData( " OnClickUpgrade _soulItemInvenBasic is null " , null));
			}

			return;
		}

		_targetBasic = _soulItemInvenBasic.GetBasic();

		if( _targetBasic == null ) {
			if(FindObjectManager.instance ) {
				FindObjectManager.instance.SetMessageBox(new MessageBoxData( " OnClickUpgrade _targetBasic is null " , null));
			}

			return;
		}

		// 최고레벨일때 처리
		if( _targetBasic.IsMaxLevel( _soulItemInvenBasic.GetLevel() ) ) {
			if(FindObjectManager.instance ) {
				FindObjectManager.instance.SetMessageBox(new MessageBoxData( LocalTextData.GetLocalText( 6592 ) , null));
			}
			
			return;
		}
		
		GetFindObject();
		_objectSoulItemLevelupWindow.SetActive(true);
		// The growth window is opened with 0 and the item's inventory index, and the viewer is
		// closed afterwards.
		_objectSoulItemLevelupWindow.SendMessage("OnOpenWindow", new SoulItemGrowthWindowOpenData( 0, _soulItemInvenBasic.GetIndex()) );

		if( FindObjectManager.instance != null ) {
			FindObjectManager.instance.CloseViewer();
		}
		
	}
	
	// 장착
	public void OnClickEquipped(){
		// Order of checks: no inventory entry or basic does nothing; no character opens character
		// select; an item the character can't use shows text 6622; otherwise the slot select
		// window opens and later calls back OnSelectSlot.
		GetFindObject();

		if( _soulItemInvenBasic == null ) {
			return;
		}
		
		if( _soulItemInvenBasic.GetBasic() == null ) {
			return;
		}

		// CharSelectWindow 진입
		// show character select window
		if( _charInvenBasic == null ) {
			OpenCharSelectWindow();
			return;
		}

		if( _charInvenBasic.GetCharBasic() == null ) {
			return;
		}

		if( !_soulItemInvenBasic.GetBasic().IsUseAbleByUnicode( _charInvenBasic.GetCharBasic().GetUniqueCode() ) ) {
			
			if( FindObjectManager.instance ) {
				FindObjectManager.instance.SetMessageBox(new MessageBoxData( LocalTextData.GetLocalText(6622) , null));
			}

			return;
		}
		
		// Receives this gameObject as trigger and the current viewer info, which comes back in
		// OnSelectSlot.
		_objectSoulItemSlotSelectWindow.SetActive(true);
		_objectSoulItemSlotSelectWindow.SendMessage("SetEventTrigger", gameObject);
		_objectSoulItemSlotSelectWindow.SendMessage("SetViewrCardInfo", _viewerCardInfo);

	}

	// chang eCharacter button
	void OpenCharSelectWindow(){
		GetFindObject();
		if( _objectSoulItemCharSelectWindow != null ) {
			_objectSoulItemCharSelectWindow.SetActive(true);
			_objectSoulItemCharSelectWindow.SendMessage("SetEventTrigger", gameObject);
			// Passes the soul item inventory index so the character select window knows which item
			// to equip.
			_objectSoulItemCharSelectWindow.SendMessage("SetSoulItemCharSelectWindow", _viewerCardInfo.GetOtherInvenIndex() );
		}
	}

	// SoulItemSlotSelectWidnow event function
	void OnSelectSlot( ViewerCardInfo _viewerInfodata ){
		// Replaces the stored viewer info with the one from the slot window, so its count is the
		// chosen slot.
		_viewerCardInfo = _viewerInfodata;

		if( _soulItemInvenBasic == null ) {
			return;
		}

		// 슬롯 하고 인벤의 count 다른경우  ??? (char / soulItem) : 캐릭터슬롯 ---- 인벤슬롯
		if( _viewerCardInfo.GetCount() != _soulItemInvenBasic.GetBasic()._slot ) {
			
			if( FindObjectManager.instance ) {
				FindObjectManager.instance.SetMessageBox(new MessageBoxData( LocalTextData.GetLocalText(6622) , null));
			}
			
			return;
		}

		_equipState = CharEquipmentState.CES_EQUIP;

		GetFindObject();
		
		_objectChangeStatMessageBox.SetActive(true);
		_objectChangeStatMessageBox.SendMessage("SetEventTrigger", gameObject);
		_objectChangeStatMessageBox.SendMessage("SetEquipmentChangeState", _viewerCardInfo);
		_objectChangeStatMessageBox.SendMessage("SelectChangeType", _equipState);
	}

	// SoulItemEquipment MessageBox Event
	void OnMsgOk(){
		
		// Equip stores the item's inventory index in the viewer info and mounts it, with
		// OnCompleteSoulItemSave as the completion callback.
		if(_equipState == CharEquipmentState.CES_EQUIP) {
			_viewerCardInfo.SetOtherInvenIndex( _soulItemInvenBasic.GetIndex() );
			WebServerModule.instance.Request(new CharSoulItemMountRequest( _viewerCardInfo, gameObject, OnCompleteSoulItemSave ));

		}
		else if( _equipState == CharEquipmentState.CES_DETACH) {
			CharInvenBasic _charInven = CharInvenManager.GetCharInvenByIndex( _viewerCardInfo.GetCharInvenIndex() ) ;

			if( _charInven == null )
				return;

			int _tempFullCode = 0;
			
			// The slot is cast from the count. A count that matches none of the three cases leaves
			// _tempFullCode at 0, unlike SetSmallMenu, which sends any other count to slot 3.
			SoulItemSlotState _state = (SoulItemSlotState)_viewerCardInfo.GetCount();
			switch(_state){
			case SoulItemSlotState.SISS_SLOT1:
				SoulItemExtendsData _itemSlot1 = _charInven.GetSoulItem1();
				_tempFullCode = _itemSlot1.GetFullCode();
				break;
			case SoulItemSlotState.SISS_SLOT2:
				SoulItemExtendsData _itemSlot2 = _charInven.GetSoulItem2();
				_tempFullCode = _itemSlot2.GetFullCode();
				break;
			case SoulItemSlotState.SISS_SLOT3:
				_tempFullCode = _charInven.GetSoulItem3().GetFullCode();
				break;
			}
					
			SoulItemInvenBasic _soulItemInven = SoulItemInvenManager.GetSoulItemInvenByUseing( _viewerCardInfo.GetCharInvenIndex(), _tempFullCode ) ;
			
			// An unresolved character or item ends silently, and no request is sent.
			if( _soulItemInven == null )
				return;

			_viewerCardInfo.SetOtherInvenIndex( _soulItemInven.GetIndex() );
			WebServerModule.instance.Request(new CharSoulItemDetachRequest( _viewerCardInfo, OnCompleteSoulItemDetach ));
		}
	}
	
	/// <summary>
	/// Cancelling does nothing, so _equipState and the viewer info keep their values until the next
	/// action.
	/// </summary>
	void OnMsgX(){
		
	}

	// from CharCardWindow
	// send CharChangeEquipmentRequest
	void OnChangeOk(){

		// 현재 장착한 영구 아이템의 장착 해제
		CharInvenBasic _charInven = CharInvenManager.GetCharInvenByIndex( _viewerCardInfo.GetCharInvenIndex() ) ;
		
		// Replacing an item takes two requests. This one detaches whatever sits in the viewed
		// slot, found as in OnMsgOk, and OnChangeDetachComplete then mounts _soulItemInvenBasic.
		if( _charInven == null )
			return;
		
		int _tempFullCode = 0;
		
		SoulItemSlotState _state = (SoulItemSlotState)_viewerCardInfo.GetCount();
		switch(_state){
		case SoulItemSlotState.SISS_SLOT1:
			SoulItemExtendsData _itemSlot1 = _charInven.GetSoulItem1();
			_tempFullCode = _itemSlot1.GetFullCode();
			break;
		case SoulItemSlotState.SISS_SLOT2:
			SoulItemExtendsData _itemSlot2 = _charInven.GetSoulItem2();
			_tempFullCode = _itemSlot2.GetFullCode();
			break;
		case SoulItemSlotState.SISS_SLOT3:
			_tempFullCode = _charInven.GetSoulItem3().GetFullCode();
			break;
		}
		
		SoulItemInvenBasic _soulItemInven = SoulItemInvenManager.GetSoulItemInvenByUseing( _viewerCardInfo.GetCharInvenIndex(), _tempFullCode ) ;
		
		if( _soulItemInven == null )
			return;
		
		_viewerCardInfo.SetOtherInvenIndex( _soulItemInven.GetIndex() );
		WebServerModule.instance.Request(new CharSoulItemDetachRequest( _viewerCardInfo, OnChangeDetachComplete ));

	}

	// CharSoulItemDetach complete
	void OnChangeDetachComplete(){
		// 위의 영구아이템 장착해제에 성공하면 MessageBox에서 UIButtonMessage

		// CharInvenManager._charDB setting
		if(CharInvenManager.SetSoulItemSlotItem(_viewerCardInfo.GetCharInvenIndex(), 0, ( byte )_viewerCardInfo.GetCount() ) == true){

			// 장착 및 플레이어 세팅 작업
			_viewerCardInfo.SetOtherInvenIndex( _soulItemInvenBasic.GetIndex() );
			// The slot is cleared locally first. The mount then reuses the same viewer info with
			// the new item's index, and its completion, OnCompleteSoulItemSave, does the reset and
			// refresh.
			WebServerModule.instance.Request(new CharSoulItemMountRequest( _viewerCardInfo, gameObject, OnCompleteSoulItemSave ));

		}
		else {
			// If clearing the local slot fails, the mount is skipped and the menu resets and
			// refreshes right away.
			Debug.LogError("EquipmentWindow : OnChangeDetachComplete Error, fail of CharSlotSetting");
			Init();
			SoulItemResultUpdate();
		}
	}

	// shopWindow Move Complete
	void ShopMoveCompleteFuc(){
		
		// Closes the viewer and, if it is shown, the slot select window.
		if(FindObjectManager.instance != null ) {
			FindObjectManager.instance.CloseViewer();
		}
		
		if( _objectSoulItemSlotSelectWindow != null && _objectSoulItemSlotSelectWindow.activeInHierarchy ){
			_objectSoulItemSlotSelectWindow.SendMessage("OnClose");
		}
		
	}


	// SoulItemMount Complete
	void OnCompleteSoulItemSave(){

		// CharInvenManager 데이터 작업
		if(CharInvenManager.SetSoulItemSlotItem(_viewerCardInfo.GetCharInvenIndex(), _viewerCardInfo.GetOtherInvenIndex(), ( byte )_viewerCardInfo.GetCount() ) == true) {

			// The viewer closes only when the slot write succeeds, but Init and the refresh below
			// run in both cases.
			if(FindObjectManager.instance != null ) {
				FindObjectManager.instance.CloseViewer();
			}

		}
		else {
			Debug.LogError("EquipmentWindow : OnCompleteEquipmentSave Error, fail of CharSlotSetting");
		}

		Init();		
		SoulItemResultUpdate();
	}

	// SoulItemUnmount Complete
	void OnCompleteSoulItemDetach(){

		// CharInvenManager 데이터 작업
		if(CharInvenManager.SetSoulItemSlotItem(_viewerCardInfo.GetCharInvenIndex(), 0, ( byte )_viewerCardInfo.GetCount() ) == true) {
			
			// Writing 0 into the slot marks it empty. Text 1434 is shown before the viewer closes.
			if(FindObjectManager.instance != null) {
				FindObjectManager.instance.SetMessageBox( new MessageBoxData(LocalTextData.GetLocalText(1434), null) );
			}
			
			if(FindObjectManager.instance != null ) {
				FindObjectManager.instance.CloseViewer();
			}
			
		}
		else {
			Debug.LogError("EquipmentWindow : OnCompleteEquipmentDetach Error, fail of CharSlotSetting");
		}

		Init();		
		SoulItemResultUpdate();

	}
	
	void SoulItemResultUpdate(){
		GetFindObject();
		
		// The other index is cleared before refreshing, so windows get only the slot count. For
		// example, a count of 2 is passed to UpdateCharacterViewer.
		_viewerCardInfo.SetOtherInvenIndex( 0 );

		// CharCardWindow UIDialog 장착
		if( _objectCharCardWindow && _objectCharCardWindow.activeInHierarchy ) {
			_objectCharCardWindow.SendMessage("UpdateCharSoulItemData");
		}
		

		// SoulItemSlotSelect 창 닫기, SoulItemWindow Update
		if( _objectSoulItemSlotSelectWindow && _objectSoulItemSlotSelectWindow.activeInHierarchy ) {
			_objectSoulItemSlotSelectWindow.SendMessage("OnClose");
			
			if( _objectSoulItemWindow && _objectSoulItemWindow.activeInHierarchy ) {
				_objectSoulItemWindow.SendMessage("UpdateInven");
				
				_objectSoulItemWindow.SendMessage("UpdateCharacterViewer", _viewerCardInfo.GetCount());
			}
		}
		// change character play in soulitem inventory
		else if ( _objectSoulItemCharSelectWindow && _objectSoulItemCharSelectWindow.activeInHierarchy ) {
			_objectSoulItemCharSelectWindow.SendMessage("OnClose");

			if( _objectSoulItemWindow && _objectSoulItemWindow.activeInHierarchy ) {
				_objectSoulItemWindow.SendMessage("DisableViewer");
				_objectSoulItemWindow.SendMessage("UpdateInven");
			}

		}
		else if( _objectSoulItemWindow && _objectSoulItemWindow.activeInHierarchy ) {
			_objectSoulItemWindow.SendMessage("UpdateInven");
			_objectSoulItemWindow.SendMessage("UpdateCharacterViewer", _viewerCardInfo.GetCount());
		}
		
		
		// Equipment 장착정보 업데이트
		if( _objectEquipmentWindow && _objectEquipmentWindow.activeSelf ) {
			int _temp = 0;
			
			_objectEquipmentWindow.SendMessage("UpdateInven");
			_objectEquipmentWindow.SendMessage("UpdateCharacterViewer", _temp);
		}
	}
	
	// EquipmentChareMessageBox Callback function
	// changeStat Cancel function
	
	void OnErrorEquipmentSave( string _ment ){
		// Clears the other index so a later request doesn't carry the failed item's index, then
		// shows the given text.
		_viewerCardInfo.SetOtherInvenIndex( 0 );
		if(FindObjectManager.instance ) {
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(_ment , null) );
		}
	}

	// chat button
	public void OnClickChat(){
		if( _soulItemInvenBasic == null ) {
			return;
		}
		
		// ChannelManager 채팅에 올리기
		if( ChannelManager.instance == null ) {
			return;
		}
		
		// Posts a link built from the item's basic data and level. Nothing happens without an
		// inventory entry or a ChannelManager.
		ChannelManager.instance.SetLinkItemBySoulItem( new SoulItemExtendsData( _soulItemInvenBasic.GetBasic(), _soulItemInvenBasic.GetLevel() ) );
	}

	// lock button
	public void OnClickLock(){
		if( _soulItemInvenBasic == null ) {
			return;
		}
		
		// lock to unlock
		if( _soulItemInvenBasic.IsLock() ) {
			// The local state and sprite change at once. The server request has a null callback,
			// so the UI doesn't wait for its reply. The local values (0 or 2) differ from the
			// request flags (0 or 1).
			_objectLockButton.SendMessage("ChangeSpriteByName", _stringUnLock );
			SoulItemInvenManager.SetInvenState( _soulItemInvenBasic.GetIndex(), 0 );

			GameUtil.PlayAudio (SoundType.ST_EFFECT, SoundExtendData.Data._characterUnLock );
			WebServerModule.instance.Request( new SoulItemInvenLockRequest(_soulItemInvenBasic.GetIndex(), 0, null ) );
		}
		// unlock to lock
		else {
			_objectLockButton.SendMessage("ChangeSpriteByName", _stringLock );
			SoulItemInvenManager.SetInvenState( _soulItemInvenBasic.GetIndex(), 2 );
			
			GameUtil.PlayAudio (SoundType.ST_EFFECT, SoundExtendData.Data._characterLock );
			WebServerModule.instance.Request( new SoulItemInvenLockRequest(_soulItemInvenBasic.GetIndex(), 1, null ) );
		}

		// Re-derives the sprite from the stored state, overriding the sprite set above if the two
		// disagree.
		SetLockButtonState(_soulItemInvenBasic.GetState());


		GetFindObject();

		// soulItemWindow 열려있을 경우대비 Update
		if( _objectSoulItemWindow.activeInHierarchy ) {
			_objectSoulItemWindow.SendMessage("UpdateInven");
		}
	}

	void SetLockButtonState( byte _type){
		// deactive case!!
		if( !_objectLockButton.activeInHierarchy ) {
			return;
		}

		SoulItemInvenState _state = ( SoulItemInvenState ) _type;

		// New and normal states show the unlock sprite, and both locked states show the lock
		// sprite. Any other value keeps the current sprite but is still made pixel perfect.
		switch( _state ) {

		// lock  button
		case SoulItemInvenState.SIIS_NEW:
		case SoulItemInvenState.SIIS_NORMAL:
			_objectLockButton.SendMessage("ChangeSpriteByName", _stringUnLock );
			break;
			
		// unlock button
		case SoulItemInvenState.SIIS_NEW_LOCK:
		case SoulItemInvenState.SIIS_LOCK:
			_objectLockButton.SendMessage("ChangeSpriteByName", _stringLock );
			break;
		}
		
		_objectLockButton.SendMessage("MakePixelPerfect");
	}
	#endregion
	
}
