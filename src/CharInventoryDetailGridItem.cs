/*
 * Fills one grid cell of the character inventory with a single entry: the character icon, name,
 * deck-state label, sale price or "impossible" mark, two rune slots, three soul item slots and a
 * selection highlight. A parent drives it by name through SendMessage, with SetEventTrigger,
 * SetValueType or SetViewChange for the management mode, SetCharInvenBasic for the data and
 * SetSelectIndexList for the selection. Each data or mode change rebuilds the whole cell through
 * SetCharInvenBasic, which goes to either SetEmpty or CreateItem. The mode and the selection list
 * stay stored between rebuilds, and CreateItem reapplies them. Awake must run before any of this,
 * because it creates the character icon that every other method uses.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharInventoryDetailGridItem : MonoBehaviour {

	// Prefab
	public GameObject _objectSaleModeItem;
	public GameObject _objectCharName;
	public GameObject _objectSaleSelect;
	public GameObject _objectImpossible;
	public GameObject _objectLineEffect;
	public GameObject _objectDeckStateLabel;

	public GameObject[] _objectRuneSlotInfoArray;
	public GameObject[] _objectSoulItemInfoArray;
	public GameObject _objectDisableSoulItemInfoText;

	public Vector3 _charIconPos;
	public Vector3 _charIconScale;

	/// <summary>
	/// Each of these three colour arrays is indexed by the character's star count minus one (see
	/// SetCharName), so each needs one entry for every star value that can occur.
	/// </summary>
	public Color[] _colorNormalChar;
	public Color[] _colorAwakeChar;
	public Color[] _colorAwakenCompletChar;

	public Color _colorCurrentDeckTop;
	public Color _colorCurrentDeckBot;
	public Color _colorSaveDeckTop;
	public Color _colorSaveDeckBot;
	public Color _colorTerritoryDeckTop;
	public Color _colorTerritoryDeckBot;

	// Instance
	GameObject _objectCharIcon;
	GameObject _objectEventTrigger;
	/// <summary>
	/// The indexes of the entries selected in sale mode. SetSelectIndexList replaces it,
	/// SetValueType clears it, and CreateItem reapplies it so the highlight survives a redraw.
	/// </summary>
	List<uint> _selectIndexList;
	CharInvenBasic _charInvenBasic;
	InvenManagementType _managementType;
	/// <summary>
	/// The gold icon path, loaded once in Awake and reused for every sale price label.
	/// </summary>
	string _goldIcon = string.Empty;

	/// <summary>
	/// Click handler for the character icon. It needs both an event trigger and data, and otherwise
	/// does nothing.
	/// </summary>
	public void OnClickCharIcon() {
		if(_objectEventTrigger == null)
			return;

		if(_charInvenBasic == null)
			return;

		// Clears the entry's "new" flag on first view and pushes the data back to the icon so that
		// its new marker updates.
		if(_charInvenBasic.IsNew()) {
			_charInvenBasic.RemoveNew();
			if(_objectCharIcon.activeSelf)
				_objectCharIcon.SendMessage("SetCharInvenBasic", _charInvenBasic);
		}

		// 탭___
		_objectEventTrigger.SendMessage("OnClickIconType", new ViewerCardInfo((int)InvenType.IT_CHAR, 0,0, _charInvenBasic.GetIndex(), 0, null, null, "OnCompleteClose"));

		// In lock and favorite modes the cell is rebuilt from the same data right after the click
		// message, so the icon reflects the entry's current state.
		if(_managementType == InvenManagementType.IMT_LOCK || _managementType == InvenManagementType.IMT_FAVORITE) {
			SetCharInvenBasic(_charInvenBasic);
		}
	}

	/// <summary>
	/// Opens the equipment window for this character, but only in normal mode and only while the
	/// event trigger is active in the hierarchy.
	/// </summary>
	public void OnClickRuneEmpty() {
		if(_charInvenBasic == null)
			return;
		if(_managementType != InvenManagementType.IMT_NONE)
			return;

		if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			_objectEventTrigger.SendMessage("OpenEquipmentWindow", _charInvenBasic);
	}

	void Awake() {
		_goldIcon = ElementResourceData.GetElementResourceIconPath((int)ElementResourceIndex.CHAR_INVEN_COUNT_MINUS);
		// The character icon is instantiated once per cell and reused by every later rebuild. It
		// stays hidden until CreateItem has data to show.
		_objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
		Transform tempTransform = _objectCharIcon.transform;
		tempTransform.parent = transform;
		tempTransform.localPosition = _charIconPos;
		tempTransform.localScale = _charIconScale;
		tempTransform.SendMessage("OnColliderEnabled", false);

		// Off... Prefab
		_objectCharIcon.SetActive(false);
		_objectSaleModeItem.SetActive(false);
	}

	void SetEventTrigger(GameObject _object) {
		_objectEventTrigger = _object;
	}

	/// <summary>
	/// Unlike SetViewChange, this also drops the selection list, so switching modes starts with
	/// nothing highlighted.
	/// </summary>
	void SetValueType(InvenManagementType _type) {
		_managementType = _type;
		_selectIndexList = null;
		SetCharInvenBasic(_charInvenBasic);
	}

	void SetViewChange(InvenManagementType _type) {
		_managementType = _type;
		SetCharInvenBasic(_charInvenBasic);
	}

	void SetCharInvenBasic(CharInvenBasic _invenBasic) {
		_charInvenBasic = _invenBasic;

		// Off
		if(_charInvenBasic == null)
			SetEmpty();
		// On
		else
			CreateItem();
	}

	/// <summary>
	/// Also clears the stored data, so the click handlers return early for an empty cell.
	/// </summary>
	void SetEmpty() {
		_charInvenBasic = null;

		_objectCharIcon.SetActive(false);
		_objectSaleModeItem.SetActive(false);
		_objectCharName.SetActive(false);
		_objectImpossible.SetActive(false);
		_objectSaleSelect.SetActive(false);
		_objectLineEffect.SetActive(false);
		_objectDeckStateLabel.SetActive(false);
		_objectDisableSoulItemInfoText.SetActive(false);

		for(int i=0, max=_objectRuneSlotInfoArray.Length; i < max; i++)
			_objectRuneSlotInfoArray[i].SetActive(false);
		for(int i=0, max=_objectSoulItemInfoArray.Length; i < max; i++)
			_objectSoulItemInfoArray[i].SetActive(false);
	}

	/// <summary>
	/// Builds the filled cell. An entry whose CharBasic cannot be resolved is logged and shown as
	/// empty instead.
	/// </summary>
	void CreateItem() {
		CharBasic _charBasic = _charInvenBasic.GetCharBasic();
		if(_charBasic == null) {
			SetEmpty();
			GameUtil.Log("EquipCharGridItem::CreateItem _charBasic == null");
			return;
		}
		_objectCharIcon.SetActive(true);

		#region CharIcon...

		_objectCharIcon.SendMessage("SetInvenManagementType", (int)_managementType);
		_objectCharIcon.SendMessage("SetCharInvenBasic", _charInvenBasic);
		_objectCharIcon.SendMessage("SetManagementState");

		// In normal, lock and favorite modes the name is shown and the sale widgets are hidden.
		// Sell mode hides the name and decides whether a price or the "impossible" mark appears.
		// Any other mode leaves these widgets as they were.
		switch(_managementType) {
		case InvenManagementType.IMT_NONE:
		case InvenManagementType.IMT_LOCK:
		case InvenManagementType.IMT_FAVORITE:
			_objectCharName.SetActive(true);
			_objectSaleModeItem.SetActive(false);
			_objectImpossible.SetActive(false);

			if(_managementType == InvenManagementType.IMT_NONE)
				_objectCharIcon.SendMessage("SetIssueActive");
			
			// In favorite mode, a character for which IsFavoritePossibleChar returns true is drawn
			// disabled and unusable.
			bool _isDisableCharFoucs = _managementType == InvenManagementType.IMT_FAVORITE && _charInvenBasic.IsFavoritePossibleChar() == true;
			_objectCharIcon.SendMessage("SetDisable", _isDisableCharFoucs);
			_objectCharIcon.SendMessage("SetUsable",  !_isDisableCharFoucs);

			SetCharName();
			break;

		case InvenManagementType.IMT_SELL:
		{
			_objectCharName.SetActive(false);
			_objectImpossible.SetActive(false);
			_objectSaleModeItem.SetActive(false);

			long _leaderChar			= UserDataManager.UserData.GetLeaderChar();

			// The leader character can never be sold.
			if(_charInvenBasic.GetIndex() == _leaderChar) {
				_objectImpossible.SetActive(true);
				_objectCharIcon.SendMessage("SetDisable", true);
				_objectCharIcon.SendMessage("SetUsable", false);
			// 보호 상태 캐릭터 정예재련 금지
			} else if(_charInvenBasic.IsLock() || // 잠금
						CharDeckManager.GetDuelDeckArrayByInvenIndex(_charInvenBasic.GetIndex()) != -1 || // 결투 덱 장착
						CharDeckManager.GetNewStarDuelDeckArrayByInvenIndex(_charInvenBasic.GetIndex()) != -1 || // 결투 덱 장착
						CharDeckManager.GetGuildDefenceDeckArrayByInvenIndex(_charInvenBasic.GetIndex()) != -1 || // 길드 방어덱 장착
						_charInvenBasic.IsTerritory()) { // 영토에 장착중
				// Characters that are locked, placed in a duel, new-star duel or guild defence
				// deck, or placed in territory are also marked impossible to sell.
				_objectImpossible.SetActive(true);
				_objectCharIcon.SendMessage("SetDisable", true);
				_objectCharIcon.SendMessage("SetUsable", false);
			} else {
				_objectCharIcon.SendMessage("SetDisable", false);
				_objectCharIcon.SendMessage("SetUsable", true);

				// Create SaleModeItem
				_objectSaleModeItem.SetActive(true);
				_objectSaleModeItem.SendMessage("ChangeSpriteByPath", _goldIcon);
				_objectSaleModeItem.SendMessage("MakePixelPerfect");
				_objectSaleModeItem.SendMessage("SetText", _charInvenBasic.GetSaleGoldValue().ToString());
				_objectSaleModeItem.SendMessage("Sort");
			}
			break;
		}
		}

		_objectCharIcon.SendMessage("SetStar", _charBasic);
		_objectCharIcon.SendMessage("SetCharPath", _charInvenBasic.GetCharDesignBasic()._uiIconImageName);
		_objectCharIcon.SendMessage("SetCharType", _charBasic._type);
		_objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_charInvenBasic.GetLevel(), _charBasic._growthInfo._maxLevel));
		_objectCharIcon.SendMessage("SetSkillLevel", _charInvenBasic.GetTotalSkillLevel());
		_objectCharIcon.SendMessage("SetRune", _charInvenBasic);

		// The deck label has a fixed priority: current deck first, then the saved-deck check, then
		// territory. Only the first match is shown.
		if(CharDeckManager.GetCurrentDeckArrayByInvenIndex(_charInvenBasic.GetIndex()) != -1) {
			_objectDeckStateLabel.SetActive(true);
			_objectDeckStateLabel.SendMessage("SetText", LocalTextData.GetLocalText(13)); // 현재 사용중_
			_objectDeckStateLabel.SendMessage("SetTextTopGradation", _colorCurrentDeckTop);
			_objectDeckStateLabel.SendMessage("SetTextBottomGradation", _colorCurrentDeckBot);

		} else if(CharDeckManager.IsDeckCharCheckByInvenIndex(_charInvenBasic.GetIndex())) {
			_objectDeckStateLabel.SetActive(true);
			_objectDeckStateLabel.SendMessage("SetText", LocalTextData.GetLocalText(381)); // 비축 중
			_objectDeckStateLabel.SendMessage("SetTextTopGradation", _colorSaveDeckTop);
			_objectDeckStateLabel.SendMessage("SetTextBottomGradation", _colorSaveDeckBot);

		} else if(_charInvenBasic.IsTerritory()) {
			_objectDeckStateLabel.SetActive(true);
			_objectDeckStateLabel.SendMessage("SetText", LocalTextData.GetLocalText(352)); // 영토 장착 중
			_objectDeckStateLabel.SendMessage("SetTextTopGradation", _colorTerritoryDeckTop);
			_objectDeckStateLabel.SendMessage("SetTextBottomGradation", _colorTerritoryDeckBot);

		} else {
			_objectDeckStateLabel.SetActive(false);
		}
		#endregion

		// Reapplies the stored selection list, so that a rebuilt cell keeps its highlight.
		SetSelectIndexList(_selectIndexList);
		SetRuneSlotInfo();
		SetSoulItemInfo();
	}

	/// <summary>
	/// Does a linear search for this entry's index. A match turns on the line effect and the sale
	/// select mark. A null list, null data or no match turns both off.
	/// </summary>
	void SetSelectIndexList(List<uint> _list) {
		_selectIndexList = _list;
		if(_selectIndexList != null && (_charInvenBasic != null)) {
			for(int i=0; i<_selectIndexList.Count; i++) {
				if(_selectIndexList[i] == _charInvenBasic.GetIndex()) {
					_objectLineEffect.SetActive(true);
					_objectSaleSelect.SetActive(true);
					return;
				}
			}
		}

		_objectLineEffect.SetActive(false);
		_objectSaleSelect.SetActive(false);
	}

	/// <summary>
	/// Expects at least two rune slot objects. For each one, the mode and slot state must be sent
	/// before SetRuneSlot, because the slot reads its state to choose which equipped rune to load.
	/// </summary>
	void SetRuneSlotInfo() {
		_objectRuneSlotInfoArray[0].SetActive(true);
		_objectRuneSlotInfoArray[0].SendMessage("SetManagementType", GameUtil.ParseInt((int)_managementType));
		_objectRuneSlotInfoArray[0].SendMessage("SetRuneSlotState", GameUtil.ParseInt((int)RuneSlotInfoEnum.FIRST));
		_objectRuneSlotInfoArray[0].SendMessage("SetRuneSlot", _charInvenBasic);

		_objectRuneSlotInfoArray[1].SetActive(true);
		_objectRuneSlotInfoArray[1].SendMessage("SetManagementType", GameUtil.ParseInt((int)_managementType));
		_objectRuneSlotInfoArray[1].SendMessage("SetRuneSlotState", GameUtil.ParseInt((int)RuneSlotInfoEnum.SECOND));
		_objectRuneSlotInfoArray[1].SendMessage("SetRuneSlot", _charInvenBasic);
	}

	void SetSoulItemInfo() {
		// Characters whose grow type is at most NORMAL have no soul item slots. They show the
		// disabled text instead.
		if (_charInvenBasic.GetCharBasic()._growType <= (int)GrowStatus.NORMAL) // non awaken -> grow type: 0
		{
			DisableSoulItem();
		}
		else
		{
			_objectDisableSoulItemInfoText.SetActive(false);

			// Expects three soul item slot objects, filled from GetSoulItem1 to GetSoulItem3 in
			// order.
			_objectSoulItemInfoArray[0].SetActive(true);
			_objectSoulItemInfoArray[0].SendMessage("SetSoulItem", _charInvenBasic.GetSoulItem1());

			_objectSoulItemInfoArray[1].SetActive(true);
			_objectSoulItemInfoArray[1].SendMessage("SetSoulItem", _charInvenBasic.GetSoulItem2());

			_objectSoulItemInfoArray[2].SetActive(true);
			_objectSoulItemInfoArray[2].SendMessage("SetSoulItem", _charInvenBasic.GetSoulItem3());
		}
	}

	void DisableSoulItem()
	{
		_objectSoulItemInfoArray[0].SetActive(false);
		_objectSoulItemInfoArray[1].SetActive(false);
		_objectSoulItemInfoArray[2].SetActive(false);

		_objectDisableSoulItemInfoText.SetActive(true);
	}

	void SetCharName() {
		CharBasic _charBasic = _charInvenBasic.GetCharBasic();
		// The colour is picked by growth state and then by star. For example, a 3-star character
		// reads index 2 of the chosen array. The awaken-complete case is checked first, so it
		// takes priority over the general awakened branch.
		if(_charBasic._growType == (int)GrowStatus.AWAKEN_COMPLETE)
			_objectCharName.SendMessage("SetTextColor", _colorAwakenCompletChar[_charBasic._star - 1]);
		else if(_charBasic._growType > (int)GrowStatus.NORMAL)
			_objectCharName.SendMessage("SetTextColor", _colorAwakeChar[_charBasic._star - 1]);
		else
			_objectCharName.SendMessage("SetTextColor", _colorNormalChar[_charBasic._star - 1]);
		
		_objectCharName.SendMessage("SetText", _charBasic._name);
	}
}
