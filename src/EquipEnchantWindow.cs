/*
 * Controls the enchant window for one equipment item. OnEnchant finds the target from
 * _viewerCardInfo: a count of 0 means a standalone inventory item, and any other count means one
 * of a character's two slots. It then either offers a gem-paid reset of the enchant count or
 * checks gold and materials and sends the enchant request. The server reply starts the effect
 * animation, and an animation event later opens the result popup. That handler, like the reset and
 * recharge handlers, ends in SetEquipmentEnchantWindow, which shows a notice and runs the close
 * path.
 */
using UnityEngine;

public class EquipEnchantWindow : MonoBehaviour {
	public Animation _anim;
	public GameObject _objectEquipmentContain;
	public GameObject _objectEquipmentGrid;
	public GameObject _objectEquipEnchant;
	public GameObject _objectEnchantResult;	
	public string _disableCloseAnimName;	
	private ViewerCardInfo _viewerCardInfo;
	private uint _index;
	
	/// <summary>
	/// Does nothing while LoadingManager.IsNotChangeLevel() is true; otherwise both child panels
	/// are hidden, so the window reopens without them.
	/// </summary>
	void OnDisable(){
		if(LoadingManager.IsNotChangeLevel()){
			return;
		}
		_objectEquipEnchant.SetActive(false);
		_objectEnchantResult.SetActive(false);
	}
	
	void OnClose(){
		OnClickEnchantClose();
	}
	
	/// <summary>
	/// Ignored while the close-blocking clip plays. If the result popup is open, only that popup is
	/// asked to close, and it refuses while animating. Otherwise the equipment container gets the
	/// viewer info back and then the window closes itself.
	/// </summary>
	public void OnClickEnchantClose(){
		if(_anim.IsPlaying(_disableCloseAnimName)){
			return;
		}	
		if(_objectEnchantResult.activeInHierarchy){
			_objectEnchantResult.SendMessage("OnClose");
		}else{
			if(_objectEquipmentContain.activeSelf){	
				_objectEquipmentContain.SendMessage("UpgradeWindowCloseWindowData", _viewerCardInfo);
			}
			gameObject.SendMessage("CloseObject");
		}
	}
	
	/// <summary>
	/// Ignores its argument. It shows a notice, then runs the same close path as the close button;
	/// while the result popup is open, that path only tries to close the popup.
	/// </summary>
	void SetEquipmentEnchantWindow(ViewerCardInfo _viewerInfodata)
    {
    	if(FindObjectManager.instance != null)
    		FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1714), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));  
		OnClose();
	}
	
	void SetEnchantInfo(EquipmentExtendsData _extendsData){
		_objectEquipEnchant.SetActive(true);
		_objectEquipEnchant.SendMessage("SetEnchantInfo", _extendsData);
	}
	
	void SetEnchantInfoByInven(EquipInvenBasic _equipInvenBasic){
		_objectEquipEnchant.SetActive(true);
		_objectEquipEnchant.SendMessage("SetEnchantInfoByInven", _equipInvenBasic);
	}
	
	void OnEnchant(){		
		if(_anim.IsPlaying(_disableCloseAnimName)){
			return;
		}
		if(_objectEnchantResult.activeInHierarchy){
			return;
		}	
		// _index is kept in a field because OnMsgOk later sends the reset request for this same
		// item.
		_index = 0;
		int _extendsCode = 0;
		int _extendsCount = 0;
		int _needGold = 0;
		EquipmentBasic _equipmentBasic = null;
		EnchantGrowthBasic _enchantGrowthBasic = null;
		// A count of 0 targets a standalone inventory item; 1 uses the character's first slot, and
		// any other value uses the second slot.
		if(_viewerCardInfo.GetCount() == 0){
			_index = _viewerCardInfo.GetOtherInvenIndex();
			EquipInvenBasic _equipInvenBasic = EquipInvenManager.GetEquipInvenByIndex(_index);
			_equipmentBasic = _equipInvenBasic.GetBasic();
			_extendsCode = _equipInvenBasic.GetExtendsCode();
			_extendsCount = _equipInvenBasic.GetExtendsCount();
		}else{			
			_index = _viewerCardInfo.GetCharInvenIndex();
			CharInvenBasic _charInvenBasic = CharInvenManager.GetCharInvenByIndex(_index);	
			int _equipCode = 0;
			if(_viewerCardInfo.GetCount() == 1){				
				_equipCode = _charInvenBasic.GetSlot1();
				_extendsCode = _charInvenBasic.GetSlot1ExtendsCode();
				_extendsCount = _charInvenBasic.GetSlot1ExtendsCount();				
			}else{
				_equipCode = _charInvenBasic.GetSlot2();
				_extendsCode = _charInvenBasic.GetSlot2ExtendsCode();
				_extendsCount = _charInvenBasic.GetSlot2ExtendsCount();
			}	
			_equipmentBasic = EquipmentInfoData.GetEquipmentByCode(_equipCode);
		}		
		if(_equipmentBasic != null){
			if(_equipmentBasic._mainBasic != null){
				_enchantGrowthBasic = _equipmentBasic._mainBasic.GetEnchantGrowthBasic();
			}
		}else{
			GameUtil.Log("OnEnchant _equipmentBasic null");
			return;
		}
		if(_enchantGrowthBasic != null){
			// A nonzero code with a count of 0 takes the reset path instead of enchanting. The
			// player is sent to the gem shop when short of the reset price; otherwise a yes/no box
			// asks to confirm, with '@' in its text replaced by that price.
			if(_extendsCode != 0 && _extendsCount == 0){
				if(_enchantGrowthBasic._resetDiamondCount > UserDataManager.UserData.GetJewelry()){
					if(FindObjectManager.instance != null)
						FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(ShopTabType.STY_JEWELRY, false));
				}else{
					if(FindObjectManager.instance != null){
						string _message = LocalTextData.GetLocalText(2292);
						_message = _message.Replace("@", _enchantGrowthBasic._resetDiamondCount.ToString());
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(_message, gameObject, MsgBoxType.MSG_YESNO, 0.0f, 2330, 1693));
					}
				}
			}else{				
				// An item with code 0 pays the base _goldValue. An enchanted item pays
				// GetGrowthGold for the step that GetEnchantCount derives from its count.
				if(_extendsCode == 0){
					_needGold = _enchantGrowthBasic._goldValue;
				}else{
					int _enchantCount = 0;
					if(_extendsCount != 0){
						_enchantCount = _enchantGrowthBasic.GetEnchantCount(_extendsCount);
					}				
					_needGold = _enchantGrowthBasic.GetGrowthGold(_enchantCount);
				}							
				
				if(_needGold > UserDataManager.UserData.GetGold()){
					if(FindObjectManager.instance != null)
						FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(ShopTabType.STY_GOLD, false));
					return;
				}
				// Every material must be in inventory with at least the listed count. The first
				// missing or short one shows a notice and stops before any request is sent.
				System.Collections.Generic.List<EnchantResource> _list = _enchantGrowthBasic.GetResourceInfoeList();
				int _listCount = _list.Count;
				for(int cnt = 0; cnt < _listCount; ++cnt){					
					ItemInvenBasic _itemInvenBasic = ItemInvenManager.GetItemInvenByCode(_list[cnt]._code, 1);
					if(_itemInvenBasic == null){
						if(FindObjectManager.instance != null)
							FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(218), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
						return;
					}
					if(_list[cnt]._count > _itemInvenBasic.GetCount()){
						if(FindObjectManager.instance != null)
							FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(218), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));						
						return;
					}
				}						
				// The checks above only gate the request; OnCompleteEnchantRequest runs when the
				// request completes.
				WebServerModule.instance.Request(new EquipExtendsRequest(_index, _viewerCardInfo.GetCount(), gameObject, new WebRequestBasic.RequestCompleteDelegate(OnCompleteEnchantRequest)));
			}			
		}else{
			GameUtil.Log("OnEnchant _enchantGrowthBasic is null");
		}
	}
	
	/// <summary>
	/// Message targets that each show a one-button notice. The enchant-count handlers below and
	/// OnCompleteEnchantCountRequest also run SetEquipmentEnchantWindow afterwards.
	/// </summary>
	void NotEnoughCurrency(){
		if(FindObjectManager.instance != null)
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(218), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
	}
	
	void NotEnoughCurrencyByJewely(){
		if(FindObjectManager.instance != null)
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(218), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
	}
	
	void NotEnoughEnchantCount(){
		if(FindObjectManager.instance != null)
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2503), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));		
	}
	
	void EnoughEnchantCount(){		
		if(FindObjectManager.instance != null)
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2504), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		SetEquipmentEnchantWindow(_viewerCardInfo);
	}
	
	void OnCompleteEnchantCountRequest(){
		GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._runeEnchantCountCharge);
		if(FindObjectManager.instance != null)
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2505), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		SetEquipmentEnchantWindow(_viewerCardInfo);
	}
	
	/// <summary>
	/// Starts the effect's action clip and refreshes the equipment grid only while it is visible.
	/// The result popup waits for OnEnchantAnimEvent.
	/// </summary>
	void OnCompleteEnchantRequest(){
		_objectEquipEnchant.SendMessage("StarteEquipEnchantResultProcess");
		if(_objectEquipmentGrid.activeInHierarchy){
			_objectEquipmentGrid.SendMessage("UpdateGridItem");
		}
	}
	
	/// <summary>
	/// Rereads the item's enchant code from inventory using the same slot rule as OnEnchant. Failed
	/// lookups are logged and leave the code at 0.
	/// </summary>
	void OnEnchantAnimEvent(){
		int _extendsCode = 0;
		if(_viewerCardInfo.GetCount() == 0){
			EquipInvenBasic _equipInvenBasic = EquipInvenManager.GetEquipInvenByIndex(_viewerCardInfo.GetOtherInvenIndex());			
			if(_equipInvenBasic == null){
				GameUtil.Log("_equipInvenBasic null : " + _viewerCardInfo.GetOtherInvenIndex());
			}else if(_equipInvenBasic.GetBasic() == null){
				GameUtil.Log("_equipmentBasic null : " + _viewerCardInfo.GetOtherInvenIndex());
			}else{
				_extendsCode = _equipInvenBasic.GetExtendsCode();
			}
		}else{
			CharInvenBasic _charInvenBasic = CharInvenManager.GetCharInvenByIndex(_viewerCardInfo.GetCharInvenIndex());
			if(_charInvenBasic != null){
				if(_viewerCardInfo.GetCount() == 1){
					_extendsCode = _charInvenBasic.GetSlot1ExtendsCode();
				}else{
					_extendsCode = _charInvenBasic.GetSlot2ExtendsCode();
				}	
			}		
		}
		FindObjectManager.instance.CloseResourceTooltip();
		FindObjectManager.instance.CloseEnchantTooltip();
		_objectEnchantResult.SetActive(true);
		_objectEnchantResult.SendMessage("SetNewEnchantBuff", _extendsCode);	
		SetEquipmentEnchantWindow(_viewerCardInfo);
	}
	
	void OnEnchantCountRecharge(int _value){
		SetEquipmentEnchantWindow(_viewerCardInfo);
	}
	
	/// <summary>
	/// Confirm handler for the reset box. It sends the count reset for the item and slot chosen in
	/// the last OnEnchant.
	/// </summary>
	void OnMsgOk(){
		WebServerModule.instance.Request(new EquipInitExtendsCountRequest(_index, _viewerCardInfo.GetCount(), gameObject, new WebRequestBasic.RequestCompleteDelegate(OnCompleteEnchantCountRequest)));			
	}
	
	void OnMsgX(){
	}
}
