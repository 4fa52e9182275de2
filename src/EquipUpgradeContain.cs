/*
 * Drives the equipment upgrade window, from showing one piece of equipment through the server
 * request to the result effect and an optional repeat loop. SetEquipmentUpgradWindow resolves the
 * equipment either from an other-inventory index or from a character's slot, and SetUpgradeInfo
 * fills the icon, options, gold cost and promote toggle. OnClickUpGrade checks gold and the
 * _isUpgrade lock, then UpGradeEquipment sends the request. OnCompleteEquipmentUpgrade reads the
 * equipment again, judges success by a changed code, shows the result and moves the panel off
 * screen. CheckOnCompleteEffect then either stops the repeat run with a message or issues the next
 * request. One RepeatCountData object is handed to the setting window and to the alarm by message,
 * so all three see the same counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the repeat-upgrade settings and progress: the current power grade, the grade at which the
/// loop stops, the requests done so far and the request limit. The constructor leaves _isUseRepeat
/// false and _targetGrade at 0 until Init is called.
/// </summary>
public class RepeatCountData
{
	public RepeatCountData(int _powerGrade, int _currentCount, int _maxCount)
	{
		this._powerGrade = _powerGrade;
		this._currentCount = _currentCount;
		this._maxCount = _maxCount;
		this._targetGrade = 0;
	}

	/// <summary>
	/// Restores the defaults before each new window and on disable. Repeat is turned off, the count
	/// is cleared and the limit comes from game default data.
	/// </summary>
	public void Init()
	{
		this._powerGrade = 0;
		this._targetGrade = 9;
		this._isUseRepeat = false;
		this._currentCount = 0;
		this._maxCount = GameDefaultData.Data._repeatRuneUpgradeCount;
	}

	public bool IsAbleMinusRepeatCount()
	{
		// The limit can only shrink while it is above 1, so MinusRepeatOptionCount never takes it
		// below 1. For example, with a limit of 3 and _count 5, Mathf.Max(1, -2) gives 1.
		return 1 < this._maxCount;
	}

	public void MinusRepeatOptionCount(int _count)
	{
		if (this.IsAbleMinusRepeatCount())
		{
			this._maxCount = Mathf.Max(1, this._maxCount - _count);
		}
	}

	public bool IsAblePlusRepeatCount()
	{
		return this._maxCount < GameDefaultData.Data._repeatRuneMaxUpgradeCount;
	}

	public void PlusRepeatOptionCount(int _count)
	{
		if (this.IsAblePlusRepeatCount())
		{
			// The result is clamped to the configured maximum. For example, with a maximum of 10,
			// a limit of 8 and _count 5, the limit becomes 10.
			this._maxCount = Mathf.Min(GameDefaultData.Data._repeatRuneMaxUpgradeCount, this._maxCount + _count);
		}
	}

	public int _powerGrade;

	public int _targetGrade;

	public int _currentCount;

	public int _maxCount;

	public bool _isUseRepeat;
}

/// <summary>
/// Carries the equipment before and after one upgrade request plus the success flag to the result
/// effect in a single message argument.
/// </summary>
public struct EquipUpgradeWindowData
{
	public EquipUpgradeWindowData(EquipmentBasic _bBasic, EquipmentBasic _aBasic, bool _is)
	{
		this._isSuccess = _is;
		this._beforeBasic = _bBasic;
		this._afterBasic = _aBasic;
	}

	public EquipmentBasic GetBeforeBasic()
	{
		return this._beforeBasic;
	}

	public EquipmentBasic GetAfterBasic()
	{
		return this._afterBasic;
	}

	public bool IsSuccess()
	{
		return this._isSuccess;
	}

	private bool _isSuccess;

	private EquipmentBasic _beforeBasic;

	private EquipmentBasic _afterBasic;
}

public class EquipUpgradeContain : MonoBehaviour
{
	private void Awake()
	{
		// Creates the icon from the Resources prefab and parents it under _equipIconTrans. Local
		// position and scale are reset afterwards because assigning Transform.parent keeps the
		// world transform. The icon stays hidden until SetUpgradeInfo shows it.
		this._objectEquipIcon = UnityEngine.Object.Instantiate<GameObject>(Resources.Load("Prefabs/Icon/EquipIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
		Transform iconTransform = this._objectEquipIcon.transform;
		iconTransform.parent = this._equipIconTrans;
		iconTransform.localPosition = new Vector3(0f, 0f, 0f);
		iconTransform.localScale = new Vector3(1f, 1f, 1f);
		this._objectEquipIcon.SetActive(false);
	}

	private void OnDisable()
	{
		// When IsNotChangeLevel reports true, all window state is kept. Otherwise the lock, the
		// promote choice, the repeat settings and the card info are cleared and the alarm is
		// hidden.
		if (LoadingManager.IsNotChangeLevel())
		{
			return;
		}
		this._isUpgrade = false;
		this._isUsePromote = false;
		if (this._repeatCountData != null)
		{
			this._repeatCountData.Init();
		}
		this._viewerCardInfo = null;
		this._objectEquipUpgradeRepeatAlarm.SetActive(false);
	}

	private void OnMoveScreenIn()
	{
		this.UpdateGoldState();
		// Forwards screen moves to the repeat setting window only while that window is active in
		// the hierarchy.
		if (this._objectEquipUpgradeRepeatSettingWindow.activeInHierarchy)
		{
			this._objectEquipUpgradeRepeatSettingWindow.SendMessage("MoveScreenIn");
		}
	}

	private void OnMoveScreenOut()
	{
		if (this._objectEquipUpgradeRepeatSettingWindow.activeInHierarchy)
		{
			this._objectEquipUpgradeRepeatSettingWindow.SendMessage("MoveScreenOut");
		}
	}

	private void OnClose()
	{
		// Hands the card info back to whichever owner is open. The equipment container is tried
		// first; otherwise the soul item window is found by name once, cached, and used if it is
		// active.
		if (this._objectEquipmentContain.activeSelf)
		{
			this._objectEquipmentContain.SendMessage("UpgradeWindowCloseWindowData", this._viewerCardInfo);
		}
		else
		{
			if (this._objectSoulItemWindow == null)
			{
				this._objectSoulItemWindow = FindObjectManager.instance.GetObject("SoulItemWindow");
			}
			if (this._objectSoulItemWindow != null && this._objectSoulItemWindow.activeInHierarchy)
			{
				this._objectSoulItemWindow.SendMessage("UpgradeWindowCloseWindowData", this._viewerCardInfo);
			}
		}
	}

	/// <summary>
	/// Resets the panel, the promote choice and the repeat data, then loads the equipment. A
	/// non-zero other-inventory index takes priority. Otherwise the character inventory is used,
	/// and a count of 1 picks slot 1 while any other count picks slot 2. When both indices are
	/// zero, nothing is loaded.
	/// </summary>
	private void SetEquipmentUpgradWindow(ViewerCardInfo _viewerInfoData)
	{
		this._transEquipUpgrade.localPosition = Vector3.zero;
		this._isUsePromote = false;
		this._repeatCountData.Init();
		this._objectEquipUpgradeRepeatAlarm.SetActive(false);
		this._viewerCardInfo = _viewerInfoData;
		if (this._viewerCardInfo.GetOtherInvenIndex() != 0U)
		{
			EquipInvenBasic equipInvenByIndex = EquipInvenManager.GetEquipInvenByIndex(this._viewerCardInfo.GetOtherInvenIndex());
			this.SetUpgradeInfo(equipInvenByIndex.GetBasic());
		}
		else if (this._viewerCardInfo.GetCharInvenIndex() != 0U)
		{
			int slotCode = 0;
			CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(this._viewerCardInfo.GetCharInvenIndex());
			if (this._viewerCardInfo.GetCount() == 1)
			{
				slotCode = charInvenByIndex.GetSlot1();
			}
			else
			{
				slotCode = charInvenByIndex.GetSlot2();
			}
			EquipmentBasic equipmentByCode = EquipmentInfoData.GetEquipmentByCode(slotCode);
			if (equipmentByCode != null)
			{
				this.SetUpgradeInfo(equipmentByCode);
			}
			else
			{
				GameUtil.Log("SetEquipmentWindowData Error _charInvenBasic Slot : " + this._viewerCardInfo.GetCount() + " GetSlotCode : " + slotCode);
			}
		}
	}

	public void OnClickUpgradeClose()
	{
		// Closing is ignored while a request or its result is in progress.
		if (this._isUpgrade)
		{
			return;
		}
		base.gameObject.SendMessage("OnClose");
	}

	/// <summary>
	/// Refreshes the whole display for the given equipment and makes it the current _beforeBasic.
	/// It is reused after a finished request with the upgraded equipment and after an error with
	/// the old one. It also clears _afterBasic and the _isUpgrade lock.
	/// </summary>
	private void SetUpgradeInfo(EquipmentBasic _equipmentBasic)
	{
		this._beforeBasic = _equipmentBasic;
		this._afterBasic = null;
		this._isUpgrade = false;
		this._objectEquipIcon.SetActive(true);
		this._objectEquipIcon.SendMessage("SetEquipmentBasic", this._beforeBasic);
		this._objectEquipIcon.SendMessage("SetEquipmentGrade");
		this._objectRuneGradeMainIcon.SendMessage("SetIconGrade", this._beforeBasic._mainBasic._basicGrade);
		this._labelEquipName.text = this._beforeBasic._mainBasic._name;
		this.SetMainOption();
		this.SetOptionList();
		this._growthInfo = this._beforeBasic.GetEquipGrowthBasic();
		if (this._growthInfo == null)
		{
			GameUtil.Log("EquipUpgradeContain : SetUpgradeInfo : Null EquipGrowthBasic");
		}
		else
		{
			// Applies the event sale multiplier to the growth cost. For example, 1000 × 0.8 gives
			// 800. Math.Round uses to-even rounding, so 5 × 0.5 = 2.5 becomes 2. Without growth
			// info, _growGold keeps its previous value.
			this._growGold = (int)Math.Round((double)(this._growthInfo._growGoldValue * EventDateManager.GetEventEquipUpgradeSale()));
			this.UpdateGoldState();
		}
		this.SetPromote();
	}

	private void UpdateGoldState()
	{
		// Pushes the same cost to the action button and, only while they are active, to the repeat
		// setting window and the result effect.
		this._objectSortActionButton.SendMessage("UpdateGoldState", this._growGold);
		if (this._objectEquipUpgradeRepeatSettingWindow.activeInHierarchy)
		{
			this._objectEquipUpgradeRepeatSettingWindow.SendMessage("UpdateGoldState", this._growGold);
		}
		if (this._objectResultEff.activeInHierarchy)
		{
			this._objectResultEff.SendMessage("UpdateGoldState", this._growGold);
		}
	}

	public void OnClickUpGrade()
	{
		// When gold is short, a shop prompt opens on the gold tab and nothing is requested.
		if (this._growGold > UserDataManager.UserData.GetGold())
		{
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(ShopTabType.STY_GOLD, false));
			}
			return;
		}
		if (this._isUpgrade)
		{
			return;
		}
		// The lock is set before the request so that further upgrade clicks and close clicks are
		// ignored. CheckOnCompleteEffect, OnCompleteUpgradeRuneResultEffect or SetUpgradeInfo
		// clears it.
		this._isUpgrade = true;
		if (this._repeatCountData._isUseRepeat && this._objectEquipUpgradeRepeatSettingWindow != null)
		{
			this._objectEquipUpgradeRepeatSettingWindow.SetActive(false);
		}
		this.UpGradeEquipment();
	}

	private void UpGradeEquipment()
	{
		// Builds the request for both the first click and every repeat step. count stays 0 for
		// other-inventory equipment and otherwise carries the slot number. The promote index stays
		// 0 when promote is off or the item is not found. The sale flag is 1 whenever the
		// multiplier is not exactly 1.
		uint invenIndex = 0U;
		int count = 0;
		if (this._viewerCardInfo.GetOtherInvenIndex() != 0U)
		{
			invenIndex = this._viewerCardInfo.GetOtherInvenIndex();
		}
		else
		{
			invenIndex = this._viewerCardInfo.GetCharInvenIndex();
			count = this._viewerCardInfo.GetCount();
		}
		uint promoteItemIndex = 0U;
		if (this._isUsePromote)
		{
			ItemInvenBasic itemInvenByCode = ItemInvenManager.GetItemInvenByCode(this._growthInfo._promoteResourceCode, 1);
			if (itemInvenByCode != null)
			{
				promoteItemIndex = itemInvenByCode.GetIndex();
			}
		}
		int usingEquipSale = 0;
		if (EventDateManager.GetEventEquipUpgradeSale() != 1f)
		{
			usingEquipSale = 1;
		}
		WebServerModule.instance.Request(new EquipmentUpgrade(invenIndex, promoteItemIndex, usingEquipSale, base.gameObject, this._beforeBasic, count, OnCompleteEquipmentUpgrade));
	}

	/// <summary>
	/// Reads the equipment again from inventory after the request. An unchanged equipment code
	/// counts as a failed upgrade. For character equipment, only counts 1 and 2 reread a slot.
	/// </summary>
	private void OnCompleteEquipmentUpgrade()
	{
		bool isSuccess = true;
		if (this._viewerCardInfo.GetOtherInvenIndex() != 0U)
		{
			EquipInvenBasic equipInvenByIndex = EquipInvenManager.GetEquipInvenByIndex(this._viewerCardInfo.GetOtherInvenIndex());
			this._afterBasic = equipInvenByIndex.GetBasic();
			if (this._beforeBasic._code == this._afterBasic._code)
			{
				isSuccess = false;
			}
		}
		else
		{
			CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(this._viewerCardInfo.GetCharInvenIndex());
			if (this._viewerCardInfo.GetCount() == 1)
			{
				this._afterBasic = EquipmentInfoData.GetEquipmentByCode(charInvenByIndex.GetSlot1());
			}
			else if (this._viewerCardInfo.GetCount() == 2)
			{
				this._afterBasic = EquipmentInfoData.GetEquipmentByCode(charInvenByIndex.GetSlot2());
			}
			if (this._beforeBasic._code == this._afterBasic._code)
			{
				isSuccess = false;
			}
		}
		if (isSuccess)
		{
			ChannelManager.instance.SendAlarm(ElementType.ET_EQUIP, 7, (uint)this._afterBasic._code);
		}
		this._objectResultEff.SetActive(true);
		// Registers this window as the result effect's event target before sending it the before,
		// after and success data.
		this._objectResultEff.SendMessage("SetEventTrigger", base.gameObject);
		this._objectResultEff.SendMessage("SetEffectEquipUpgradeResult", new EquipUpgradeWindowData(this._beforeBasic, this._afterBasic, isSuccess));
		if (this._isUsePromote)
		{
			// Shows how many promote items remain after the request, using 0 when the item is no
			// longer in the inventory.
			ItemInvenBasic itemInvenByCode = ItemInvenManager.GetItemInvenByCode(this._growthInfo._promoteResourceCode, 1);
			int promoteItemCount = 0;
			if (itemInvenByCode != null)
			{
				promoteItemCount = itemInvenByCode.GetCount();
			}
			else
			{
				promoteItemCount = 0;
			}
			this._objectUsePromote.SetActive(true);
			this._objectUsePromote.SendMessage("SetUsePromote", promoteItemCount);
		}
		else
		{
			this._objectUsePromote.SetActive(false);
		}
		if (this._equipmentInventory.activeInHierarchy)
		{
			this._equipmentInventory.SendMessage("UpdateGridItem");
		}
		if (this._objectCharCardWindow.activeInHierarchy && this._viewerCardInfo.GetOtherInvenIndex() == 0U)
		{
			this._objectCharCardWindow.SendMessage("UpdateCharAbilltyData");
		}
		if (this._repeatCountData._isUseRepeat)
		{
			// Counts each finished request in the repeat run before the alarm shows it.
			// CheckOnCompleteEffect compares this count with _maxCount.
			this._repeatCountData._currentCount++;
			this._objectEquipUpgradeRepeatAlarm.SetActive(true);
			this._objectEquipUpgradeRepeatAlarm.SendMessage("SetRepeatAlarm", this._repeatCountData);
		}
		// Moves the panel far off screen while the result shows. OnCompleteUpgradeRuneResultEffect
		// and SetEquipmentUpgradWindow move it back to zero.
		this._transEquipUpgrade.localPosition = new Vector3(-10000f, 0f, 0f);
	}

	/// <summary>
	/// Handles three cases. Below the _enableRunePotion power grade, promote is forced off and the
	/// required grade is shown. With enough items held, the choice toggles. Otherwise it is forced
	/// off and a message with the resource name is shown. SetPromote then syncs the toggle.
	/// </summary>
	public void OnClickPromoteResource()
	{
		if (this._beforeBasic._subBasic._powerGrade < GameDefaultData.Data._enableRunePotion)
		{
			this._isUsePromote = false;
			string message = LocalTextData.GetLocalText(2306);
			message = message.Replace("@", GameDefaultData.Data._enableRunePotion.ToString());
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(message, null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
		}
		else if (this._growthInfo._promoteResourceCount <= ItemInvenManager.GetItemInvenCountByCode(1, this._growthInfo._promoteResourceCode))
		{
			if (!this._isUsePromote)
			{
				this._isUsePromote = true;
			}
			else
			{
				this._isUsePromote = false;
			}
		}
		else
		{
			this._isUsePromote = false;
			ResourcesBasic resourcesBasicByCode = ResourcesData.GetResourcesBasicByCode(this._growthInfo._promoteResourceCode);
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(resourcesBasicByCode._nameNoneBB + LocalTextData.GetLocalText(1517), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
		}
		this.SetPromote();
	}

	/// <summary>
	/// Checks the promote choice again against the inventory and turns it off if the item is
	/// missing or fewer than _promoteResourceCount are held. It then sends the resource code and
	/// the final state to the toggle.
	/// </summary>
	private void SetPromote()
	{
		if (this._isUsePromote)
		{
			ItemInvenBasic itemInvenByCode = ItemInvenManager.GetItemInvenByCode(this._growthInfo._promoteResourceCode, 1);
			if (itemInvenByCode != null)
			{
				if (this._growthInfo._promoteResourceCount > itemInvenByCode.GetCount())
				{
					this._isUsePromote = false;
				}
			}
			else
			{
				this._isUsePromote = false;
			}
		}
		this._objectTogglePromote.SendMessage("SetResourceCode", this._growthInfo._promoteResourceCode);
		this._objectTogglePromote.SendMessage("UsePromote", this._isUsePromote);
	}

	/// <summary>
	/// Resolves the equipment the same way as SetEquipmentUpgradWindow. It restarts the run count,
	/// records the current power grade, and opens the setting window with the shared repeat data.
	/// Nothing happens if no equipment is found.
	/// </summary>
	public void OnClickRepeatSetting()
	{
		if (this._viewerCardInfo == null)
		{
			return;
		}
		EquipmentBasic equipmentBasic = null;
		if (this._viewerCardInfo.GetOtherInvenIndex() != 0U)
		{
			EquipInvenBasic equipInvenByIndex = EquipInvenManager.GetEquipInvenByIndex(this._viewerCardInfo.GetOtherInvenIndex());
			if (equipInvenByIndex != null)
			{
				equipmentBasic = equipInvenByIndex.GetBasic();
			}
		}
		else if (this._viewerCardInfo.GetCharInvenIndex() != 0U)
		{
			int slotCode = 0;
			CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(this._viewerCardInfo.GetCharInvenIndex());
			if (this._viewerCardInfo.GetCount() == 1)
			{
				slotCode = charInvenByIndex.GetSlot1();
			}
			else
			{
				slotCode = charInvenByIndex.GetSlot2();
			}
			equipmentBasic = EquipmentInfoData.GetEquipmentByCode(slotCode);
		}
		if (equipmentBasic != null)
		{
			this._repeatCountData._currentCount = 0;
			this._repeatCountData._powerGrade = equipmentBasic._subBasic._powerGrade;
			this._objectEquipUpgradeRepeatSettingWindow.SetActive(true);
			this._objectEquipUpgradeRepeatSettingWindow.SendMessage("OnEnableEquipUpgradeRepeatSetting", this._repeatCountData);
			this._objectEquipUpgradeRepeatSettingWindow.SendMessage("UpdateGoldState", this._growGold);
		}
	}

	private void SetRepeatUpgrade(bool _isRepeat)
	{
		this._repeatCountData._isUseRepeat = _isRepeat;
	}

	/// <summary>
	/// Sent by the alarm's OnMsgOk. It turns repeat off so CheckOnCompleteEffect issues no further
	/// request, and shows a notice.
	/// </summary>
	private void OnUserCancleClcik()
	{
		this.SetRepeatUpgrade(false);
		if (FindObjectManager.instance != null)
		{
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2268), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	/// <summary>
	/// Redisplays the old equipment, which also clears the lock so the user can try again.
	/// </summary>
	private void UpgradeError()
	{
		this.SetUpgradeInfo(this._beforeBasic);
	}

	private void CheckOnCompleteEffect()
	{
		// Must be computed before SetUpgradeInfo, because that call nulls _afterBasic and makes
		// the upgraded equipment the new _beforeBasic.
		bool hasNextGrade = EquipmentInfoData.IsNextEquipGrade(this._afterBasic._subBasic._powerGrade);
		this._isUpgrade = false;
		this.SetUpgradeInfo(this._afterBasic);
		if (!this._repeatCountData._isUseRepeat)
		{
			this.SetRepeatResultButton(hasNextGrade);
		}
		else
		{
			// Stop conditions are checked in order: target grade reached, no next grade, gold
			// short, then the count limit. Each one shows a message, turns repeat off, hides the
			// alarm and updates the result button. For example, with a limit of 5 the fifth
			// request makes _currentCount 5, and the message shows 5.
			if (this._beforeBasic._subBasic._powerGrade >= this._repeatCountData._targetGrade)
			{
				if (FindObjectManager.instance != null)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2545), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				this.SetRepeatUpgrade(false);
				this._objectEquipUpgradeRepeatAlarm.SetActive(false);
				this.SetRepeatResultButton(hasNextGrade);
				return;
			}
			if (!hasNextGrade)
			{
				if (FindObjectManager.instance != null)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2266), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				this.SetRepeatUpgrade(false);
				this._objectEquipUpgradeRepeatAlarm.SetActive(false);
				this.SetRepeatResultButton(hasNextGrade);
				return;
			}
			if (this._growGold > UserDataManager.UserData.GetGold())
			{
				if (FindObjectManager.instance != null)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2267), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				this.SetRepeatUpgrade(false);
				this._objectEquipUpgradeRepeatAlarm.SetActive(false);
				this.SetRepeatResultButton(hasNextGrade);
				return;
			}
			if (this._repeatCountData._currentCount >= this._repeatCountData._maxCount)
			{
				if (FindObjectManager.instance != null)
				{
					string message = LocalTextData.GetLocalText(2269);
					message = message.Replace("@", this._repeatCountData._maxCount.ToString());
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(message, null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				this.SetRepeatUpgrade(false);
				this._objectEquipUpgradeRepeatAlarm.SetActive(false);
				this.SetRepeatResultButton(hasNextGrade);
				return;
			}
			// No stop condition matched, so the next request is sent without another click while
			// the lock stays set.
			this.UpGradeEquipment();
		}
	}

	private void SetRepeatResultButton(bool _isNextAble)
	{
		// Does nothing when the result effect is hidden. The cost is refreshed only when another
		// upgrade is possible.
		if (!this._objectResultEff.activeInHierarchy)
		{
			return;
		}
		this._objectResultEff.SendMessage("SetButtonByNextAble", _isNextAble);
		if (_isNextAble)
		{
			this._objectResultEff.SendMessage("UpdateGoldState", this._growGold);
		}
	}

	/// <summary>
	/// Brings the panel back and unlocks it. The window closes if the current equipment has no next
	/// grade, and the character inventory is refreshed either way.
	/// </summary>
	private void OnCompleteUpgradeRuneResultEffect()
	{
		this._transEquipUpgrade.localPosition = Vector3.zero;
		this._isUpgrade = false;
		if (!EquipmentInfoData.IsNextEquipGrade(this._beforeBasic._subBasic._powerGrade))
		{
			base.gameObject.SendMessage("OnClose");
		}
		this.UpdateCharInventory();
	}

	private void SetMainOption()
	{
		this._objectMainOption.SetActive(true);
		this._objectMainOption.SendMessage("SetMainOption", this._beforeBasic);
	}

	private void SetOptionList()
	{
		// Fills one slot per random option and hides the remaining slots, so the option count must
		// not exceed the slot array length. The new-option marker is hidden first so that only the
		// first slot whose option value is 10 receives it.
		List<int> equipRandomOptions = this._beforeBasic._subBasic.GetEquipRandomOptions();
		this._objectNewOption.SetActive(false);
		int i = 0;
		int count = equipRandomOptions.Count;
		while (i < count)
		{
			this._objectRanOptionList[i].SetActive(true);
			this._objectRanOptionList[i].SendMessage("SetRandomOptionIndex", i);
			this._objectRanOptionList[i].SendMessage("SetEquipmentBasic", this._beforeBasic);
			if (equipRandomOptions[i] == 10 && !this._objectNewOption.activeSelf)
			{
				this._objectNewOption.SetActive(true);
				this._transformNewOption.parent = this._objectRanOptionList[i].transform;
				this._transformNewOption.localPosition = Vector3.zero;
			}
			i++;
		}
		while (i < this._objectRanOptionList.Length)
		{
			this._objectRanOptionList[i].SetActive(false);
			i++;
		}
	}

	/// <summary>
	/// Finds the character inventory window by name on first use, caches it, and messages it only
	/// while it is active.
	/// </summary>
	private void UpdateCharInventory()
	{
		if (this._objectCharInventoryWindow == null)
		{
			this._objectCharInventoryWindow = FindObjectManager.instance.GetObject("CharInventoryWindow - Modal");
		}
		if (this._objectCharInventoryWindow != null && this._objectCharInventoryWindow.activeInHierarchy)
		{
			this._objectCharInventoryWindow.SendMessage("ChangeEquipment");
		}
	}

	public Transform _transEquipUpgrade;

	public GameObject _objectCharCardWindow;

	public GameObject _equipmentInventory;

	public GameObject _objectEquipmentContain;

	public GameObject _objectSortActionButton;

	public Transform _equipIconTrans;

	public GameObject _objectTogglePromote;

	public GameObject _objectEquipUpgradeRepeatSettingWindow;

	public UILabel _labelEquipName;

	public GameObject _objectMainOption;

	public GameObject[] _objectRanOptionList;

	public Transform _transformNewOption;

	public GameObject _objectNewOption;

	public GameObject _objectResultEff;

	public GameObject _objectEquipUpgradeRepeatAlarm;

	public GameObject _objectUsePromote;

	public GameObject _objectRuneGradeMainIcon;

	/// <summary>
	/// Null while no equipment is shown; the upgrade paths read its indices to locate the
	/// equipment.
	/// </summary>
	private ViewerCardInfo _viewerCardInfo;

	/// <summary>
	/// Created once and reset by Init instead of being replaced, so other objects holding it keep
	/// seeing current values.
	/// </summary>
	private RepeatCountData _repeatCountData = new RepeatCountData(0, 0, 0);

	private EquipmentBasic _beforeBasic;

	private EquipmentBasic _afterBasic;

	private EquipGrowthBasic _growthInfo;

	private GameObject _objectEquipIcon;

	private bool _isUpgrade;

	private bool _isUsePromote;

	/// <summary>
	/// Gold cost after the sale multiplier, checked against the user's gold before each request.
	/// </summary>
	private int _growGold;

	private GameObject _objectSoulItemWindow;

	private GameObject _objectCharInventoryWindow;

	public string[] _iconName = new string[10];
}
