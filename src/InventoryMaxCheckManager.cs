/*
 * Decides whether characters, equipment and soul items can still be gained, or a battle started,
 * from the inventory managers' fullness checks. When an inventory is full it shows a gold-priced
 * slot-expansion prompt with this object as the box's target. _addSlotElementType records which
 * inventory the open prompt is for: OnMsgOk reads it to price the expansion and pick the server
 * request, and OnMsgX or OnCompleteInventoryOpenRequest clear it. OnAddSlotByType also stores a
 * target object and a method name, which is sent to that object once the server completes the
 * expansion. The instance is found lazily with FindObjectOfType and is null, after a log line,
 * when none is in the scene.
 */
using UnityEngine;
using System;
using System.Linq;

public class InventoryMaxCheckManager : MonoBehaviour 
{
	/// <summary>
	/// Cached by the instance getter and cleared on destroy and on quit, so a later access searches
	/// the scene again.
	/// </summary>
	static InventoryMaxCheckManager	s_instance		= null;

	GameObject	_objectEventTrigger	= null;
	string		_onCompleteFunction	= string.Empty;
	ElementType _addSlotElementType;

	public static InventoryMaxCheckManager instance
	{
		get
		{
			if (null == s_instance)
			{
				s_instance	= FindObjectOfType(typeof(InventoryMaxCheckManager)) as InventoryMaxCheckManager;
				if (null == s_instance)
				{
					GameUtil.Log("InventoryMaxCheckManager Fail to Get");
				}
			}

			return s_instance;
		}
	}

	void OnDestroy()
	{
		s_instance = null;
	}

	void OnApplicationQuit()
	{
		s_instance = null;
	}

	/// <summary>
	/// Returns true only if each inventory named in the box's restrict list has room for one more
	/// entry. Checks run in the order character, equipment, soul item and stop at the first full
	/// one, so at most one expansion prompt is shown. A null box returns false.
	/// </summary>
	public bool IsOpenAbleByRandomBoxBasic(RandomBoxBasic _basic, bool _isBattleStart = false)
	{
		if(_basic == null)
		{
			GameUtil.Log("IsOpenAbleByRandomBoxBasic RandombBoxBasic is null !!");
			return false;
		}

		// 전투 시작할때는 보관함 이미 가득찬거 체크.
		if(_isBattleStart && IsArchiveMaxCheck())
		{
			return false;
		}

		bool bIsOpenAble = true;
		if(_basic.IsRestrictInvenTypeListCheck(ElementType.ET_CHAR))
		{
			bIsOpenAble = IsOpenAbleChar(1, _isBattleStart);
		}
		if(bIsOpenAble && _basic.IsRestrictInvenTypeListCheck(ElementType.ET_EQUIP))
		{
			bIsOpenAble = IsOpenAbleEquip(1, _isBattleStart);
		}
		if(bIsOpenAble && _basic.IsRestrictInvenTypeListCheck(ElementType.ET_SOUL_ITEM))
		{
			bIsOpenAble = IsOpenAbleSoulItem(1, _isBattleStart);
		}
		return bIsOpenAble;
	}

	// 전투 시작 가능한가?
	public bool IsOpenAbleByBattleStartInven()
	{
		// Checks run in the order archive, character, equipment, soul item, each showing its own
		// message box when full. The first failure returns false, so later inventories are not
		// checked.
		GameUtil.Log("IsOpenAbleByBattleStartInven Start");

		// 전투 시작할때는 보관함 이미 가득찬거 체크.
		if(IsArchiveMaxCheck())
		{
			return false;
		}

		if(!IsOpenAbleChar(1, true))
		{
			return false;
		}
		
		if(!IsOpenAbleEquip(1, true))
		{
			return false;
		}

		if(!IsOpenAbleSoulItem(1, true))
		{
			return false;
		}

		return true;
	}

	// 배경 전투 진행 가능?
	public bool IsAbleBackgroundBattleStart()
	{
		// Unlike IsOpenAbleByBattleStartInven, this checks only character and equipment room for
		// one entry and shows nothing to the user.
		int targetCount = 1;
		
		if(CharInvenManager.IsCharInvenMaxCheck(targetCount))
		{
			return false;
		}
		
		if(EquipInvenManager.IsEquipInvenMaxCheck(targetCount))
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Returns true when the character inventory has room for _count more. Otherwise, if a
	/// FindObjectManager exists, it shows the expansion prompt, using the battle-start wording when
	/// _isBattleStart is set, and returns false either way.
	/// </summary>
	public bool IsOpenAbleChar(int _count, bool _isBattleStart = false)
	{
		if(CharInvenManager.IsCharInvenMaxCheck(_count))
		{
			if(FindObjectManager.instance)
			{
				int messageKey = 2068; // "캐릭터를 더 이상 획득할 수 없습니다.$골드로 가방을 확장하시겠습니까?"
				if(_isBattleStart)
				{
					messageKey = 2069; // "캐릭터 수가 초과되어 전투를 진행할 수 없습니다.$골드로 캐릭터 가방을 확장하시겠습니까?"
				}
				int needGoldValue = GameDefaultData.Data.GetSlotAddNeedGold(ElementType.ET_CHAR);
				string message = LocalTextData.GetLocalText(messageKey);
				// '$' becomes the expansion cost with group separators and no decimals, e.g. 12000
				// shows as 12,000 in a culture that groups with commas; '@' becomes the character
				// slot open count.
				message = message.Replace("$", string.Format("{0:n0}", needGoldValue));
				message = message.Replace("@", GameDefaultData.Data._charInvenSlotOpenCount.ToString());
				// Recorded so that OnMsgOk charges for and requests the character inventory if the
				// player confirms.
				_addSlotElementType = ElementType.ET_CHAR;
				FindObjectManager.instance.SetCurrencyMessageBox(new CurrencyUseMessageBoxData(message, ElementType.ET_GOLD, 0, needGoldValue, gameObject, 2166, 1693));
			}
			return false;
		}

		return true;
	}

	/// <summary>
	/// Same flow as IsOpenAbleChar for the equipment inventory, priced with the equipment expansion
	/// cost.
	/// </summary>
	public bool IsOpenAbleEquip(int _count, bool _isBattleStart = false)
	{
		if(EquipInvenManager.IsEquipInvenMaxCheck(_count))
		{
			if(FindObjectManager.instance)
			{
				int messageKey = 2249; // "장비를 더 이상 획득할 수 없습니다.$골드로 가방을 확장하시겠습니까?"
				if(_isBattleStart)
				{
					messageKey = 2250; // "장비 수가 초과되어 전투를 진행할 수 없습니다.$골드로 장비 가방을 확장하시겠습니까?"
				}
                int needGoldValue = GameDefaultData.Data.GetSlotAddNeedGold(ElementType.ET_EQUIP);
                string message = LocalTextData.GetLocalText(messageKey);
                message = message.Replace("$", string.Format("{0:n0}", needGoldValue));
				message = message.Replace("@", GameDefaultData.Data._charInvenSlotOpenCount.ToString());
                _addSlotElementType = ElementType.ET_EQUIP;
				FindObjectManager.instance.SetCurrencyMessageBox(new CurrencyUseMessageBoxData(message, ElementType.ET_GOLD, 0, needGoldValue, gameObject, 2166, 1693));
			}
			return false;
		}

		return true;
	}

	/// <summary>
	/// Same flow for soul items, but _isBattleStart has no default here, so callers must pass it.
	/// </summary>
	public bool IsOpenAbleSoulItem(int _count, bool _isBattleStart)
	{
		if(SoulItemInvenManager.IsSoulItemInvenMaxCheck(_count))
		{
			if(FindObjectManager.instance)
			{
				int messageKey = 6661; // "영혼석을 더 이상 획득할 수 없습니다.$골드로 가방을 확장하시겠습니까?"
				if(_isBattleStart)
				{
					messageKey = 6662; // "영혼석 수가 초과되어 전투를 진행할 수 없습니다.$골드로 영혼석 가방을 확장하시겠습니까?"
				}
                int needGoldValue = GameDefaultData.Data.GetSlotAddNeedGold(ElementType.ET_SOUL_ITEM);
                string message = LocalTextData.GetLocalText(messageKey);
                message = message.Replace("$", string.Format("{0:n0}", needGoldValue));
				message = message.Replace("@", GameDefaultData.Data._charInvenSlotOpenCount.ToString());
                _addSlotElementType = ElementType.ET_SOUL_ITEM;
				FindObjectManager.instance.SetCurrencyMessageBox(new CurrencyUseMessageBoxData(message, ElementType.ET_GOLD, 0, needGoldValue, gameObject, 2166, 1693));
			}
			return false;
		}

		return true;
	}

	// object.SendMessage를 이용하여 callback치고 싶은 함수 이름과(_completeFunction) 보낼 놈(_object)을 넘겨줌.
	public void OnAddSlotByType(ElementType _type, GameObject _object, string _completeFunction)
	{
		// _object must be non-null, since its name is read for this log line.
		GameUtil.Log("OnAddSloatByType _type : " + _type.ToString() + " _object.name : " + _object.name + "  _completeFunction : " + _completeFunction);

		// Stored so that, after OnMsgOk and the server response, OnCompleteInventoryOpenRequest
		// can send _completeFunction to _object.
		_addSlotElementType	= _type;
		_objectEventTrigger	= _object;
		_onCompleteFunction	= _completeFunction;

		// The cost is read here only for the message text; OnMsgOk reads it again when the player
		// confirms.
		int needGoldValue = GameDefaultData.Data.GetSlotAddNeedGold(_addSlotElementType);

		// Types other than character, equipment and soul item show no prompt, but the stored state
		// stays set until OnMsgX or a completion clears it.
		if (ElementType.ET_CHAR == _addSlotElementType)
		{
			string message = LocalTextData.GetLocalText(1430);	// "인벤토리를 더 이상 확장할 수 없습니다.$골드로 확장하시겠습니까?"
			message = message.Replace("$", string.Format("{0:n0}", needGoldValue));
			message = message.Replace("@", GameDefaultData.Data._charInvenSlotOpenCount.ToString());
			if (FindObjectManager.instance)
			{
				FindObjectManager.instance.SetCurrencyMessageBox(new CurrencyUseMessageBoxData(message, ElementType.ET_GOLD, 0, needGoldValue, gameObject, 2166, 1693));	// 감사합니다 : 구매불가
			}
		}
		else if (ElementType.ET_EQUIP == _addSlotElementType)
		{
			string message = LocalTextData.GetLocalText(2247);	// "장비를 더 이상 확장할 수 없습니다.$골드로 확장하시겠습니까?"
			message = message.Replace("$", string.Format("{0:n0}", needGoldValue));
			message = message.Replace("@", GameDefaultData.Data._charInvenSlotOpenCount.ToString());
			if (FindObjectManager.instance)
			{
				FindObjectManager.instance.SetCurrencyMessageBox(new CurrencyUseMessageBoxData(message, ElementType.ET_GOLD, 0, needGoldValue, gameObject, 2166, 1693));	// 감사합니다 : 구매불가
			}
		}
		else if (ElementType.ET_SOUL_ITEM == _addSlotElementType)
		{
			string message = LocalTextData.GetLocalText(6631);	// "영혼석을 더 이상 확장할 수 없습니다.$골드로 확장하시겠습니까?"
			message = message.Replace("$", string.Format("{0:n0}", needGoldValue));
			message = message.Replace("@", GameDefaultData.Data._charInvenSlotOpenCount.ToString());
			if (FindObjectManager.instance)
			{
				FindObjectManager.instance.SetCurrencyMessageBox(new CurrencyUseMessageBoxData(message, ElementType.ET_GOLD, 0, needGoldValue, gameObject, 2166, 1693));	// 감사합니다 : 구매불가
			}
		}
	}

	#region	call back functions from MwssageBoxManager
	/// <summary>
	/// Compares current gold with the cost for the recorded type. If gold is short, it offers a
	/// move to the gold shop tab and leaves the stored state set; otherwise it asks the server to
	/// open a slot of that type, passing the enum value as a byte.
	/// </summary>
	void OnMsgOk()
	{
		// 보유 골드가 가방 확장에 필요한 골드량보다 적을 경우
		if (UserDataManager.UserData.GetGold() < GameDefaultData.Data.GetSlotAddNeedGold(_addSlotElementType))
		{
			// "골드가 부족합니다.\n상점으로 이동하시겠습니까?"
			if (null != FindObjectManager.instance)
			{
				FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(ShopTabType.STY_GOLD, false));
			}
		}
		else
		{
			WebServerModule.instance.Request(new InventoryOpenRequest((byte)_addSlotElementType, OnCompleteInventoryOpenRequest));
		}
	}

	void OnMsgX()
	{
		// Cancel path: drops the pending target, method name and type so that none of them carry
		// over to a later prompt.
		_objectEventTrigger	= null;
		_onCompleteFunction	= string.Empty;
		_addSlotElementType	= ElementType.ET_NONE;
	}
	#endregion	call back functions from MwssageBoxManager

	#region	call back funcitons from WebServerModule
	void OnCompleteInventoryOpenRequest()
	{
		// The message is sent only when a target and method name are stored and the target is
		// still active in the hierarchy. The IsOpenAble methods do not set these two fields.
		if (null != _objectEventTrigger && !string.IsNullOrEmpty(_onCompleteFunction) && _objectEventTrigger.activeInHierarchy)
		{
			_objectEventTrigger.SendMessage(_onCompleteFunction);
		}

		// The reset runs whether or not the message was sent.
		_objectEventTrigger	= null;
		_onCompleteFunction	= string.Empty;
		_addSlotElementType	= ElementType.ET_NONE;
	}
	#endregion	call back funcitons from WebServerModule

	// 아카이브가 전부 가득 찼을 경우 체크.(장비,영혼석,캐릭터.)
	public bool IsArchiveMaxCheck()
	{
		// Returns true and shows an OK message box when the item inventory is full. The
		// battle-start paths treat this as blocking before any per-type check.
		if(ItemInvenManager.IsFullItemInventory())
		{
			if (null != FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2259), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
				
			return true;
		}

		return false;
	}

}
