/*
 * Renders a single character-inventory cell inside the scrolling grid. Awake spawns a character
 * icon as a child. The grid then feeds the cell its click target, the management mode, an entry or
 * an empty state, and the selection list, all by SendMessage. CreateItem configures the icon and
 * the mode-specific overlays, then the deck-state label, and finally reapplies the selection
 * highlight. A click clears the entry's new flag and forwards a viewer request to the owner
 * window.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharInventoryGridItem : MonoBehaviour
{
	// Prefab Property
	public GameObject					_objectSaleModeItem;
	public GameObject					_objectCharName;
	public GameObject					_objectSaleSelect;
	public GameObject					_objectImpossible;
	public GameObject					_objectLineEffect;
	public GameObject					_objectDeckStateLabel;
	public Vector3						_charIconPos;
	public Vector3						_charIconScale;

	public Color[]						_colorNormalChar;
	public Color[]						_colorAwakeChar;
	public Color[]						_colorAwakenCompletChar;
	public Color						_colorCurrentDeckTop;	
	public Color						_colorCurrentDeckBot;	
	public Color						_colorSaveDeckTop;	
	public Color						_colorSaveDeckBot;
	public Color						_colorTerritoryDeckTop;	
	public Color						_colorTerritoryDeckBot;

	/// <summary>
	/// Filled once in Awake and reused for every sale price shown.
	/// </summary>
	private string						_goldIcon = string.Empty;

	/// <summary>
	/// Created once per cell and reused for every entry the cell displays.
	/// </summary>
	private GameObject					_objectCharIcon;

	private GameObject					_objectEventTrigger;
	private List<uint>					_selectIndexList;

	private CharInvenBasic				_charInvenBasic;
	private InvenManagementType			_managementType;

	private void Awake()
	{
		// Built once in Awake; the icon is created hidden and only shown by CreateItem.
		_goldIcon = ElementResourceData.GetElementResourceIconPath(7, 0);
		_objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject))as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		Transform objectCharIconTransform = _objectCharIcon.transform;
		objectCharIconTransform.parent = this.transform;
		objectCharIconTransform.localPosition = _charIconPos;
		objectCharIconTransform.localScale = _charIconScale;
		// Turns off the icon's collider so clicks are not taken by the spawned icon itself.
		objectCharIconTransform.SendMessage("OnColliderEnabled", false);

		_objectCharIcon.SetActive(false);
		_objectSaleModeItem.SetActive(false);
	}

	private void SetEventTrigger(GameObject _object) { _objectEventTrigger = _object; }

	private void SetValueType(InvenManagementType _type)
	{
		_managementType = _type;
		// Unlike SetViewChange, a type change drops the selection list, so the redraw shows no
		// highlight.
		_selectIndexList = null;
		SetCharInvenBasic(_charInvenBasic);
	}

	private void SetViewChange(InvenManagementType _type)
	{
		_managementType = _type;
		SetCharInvenBasic(_charInvenBasic);
	}

	private void SetCharInvenBasic(CharInvenBasic _invenBasic)
	{
		_charInvenBasic = _invenBasic;

		// Passing null is how the grid clears a cell; the same path runs when a mode change
		// redraws a cell that has no entry.
		if (_charInvenBasic == null)
			SetEmpty();
		else
			CreateItem();
	}

	private void SetEmpty()
	{
		// Clears the entry as well, so later clicks and mode redraws treat the cell as empty.
		_charInvenBasic = null;
		_objectCharIcon.SetActive(false);
		_objectSaleModeItem.SetActive(false);
		_objectCharName.SetActive(false);
		_objectImpossible.SetActive(false);
		_objectSaleSelect.SetActive(false);
		_objectLineEffect.SetActive(false);
		_objectDeckStateLabel.SetActive(false);
	}

	private void CreateItem()
	{
		CharBasic	_charBasic = _charInvenBasic.GetCharBasic();
		// An entry without character data is shown as empty rather than half drawn.
		if (_charBasic == null)
		{
			SetEmpty();
			GameUtil.Log("EquipCharGridItem::CreateItem _charBasic == null");
			return;
		}

		_objectCharIcon.SetActive(true);
		_objectCharIcon.SendMessage("SetInvenManagementType", (int)_managementType);
		_objectCharIcon.SendMessage("SetCharInvenBasic", _charInvenBasic);
		_objectCharIcon.SendMessage("SetManagementState");

		switch (_managementType)
		{
			case InvenManagementType.IMT_NONE:
			case InvenManagementType.IMT_LOCK:
			case InvenManagementType.IMT_FAVORITE:
				_objectCharName.SetActive(true);
				_objectSaleModeItem.SetActive(false);
				_objectImpossible.SetActive(false);

				if(_managementType == InvenManagementType.IMT_NONE)
					_objectCharIcon.SendMessage("SetIssueActive");

				// In favorite mode, entries for which IsFavoritePossibleChar returns true are
				// drawn disabled; in lock and no-management mode the icon stays usable.
				bool isDisable = (_managementType == InvenManagementType.IMT_FAVORITE && _charInvenBasic.IsFavoritePossibleChar()) ? true : false;
				_objectCharIcon.SendMessage("SetDisable", isDisable);
				_objectCharIcon.SendMessage("SetUsable", !isDisable);
				SetCharName();
				break;

			case InvenManagementType.IMT_SELL:
				_objectCharName.SetActive(false);
				_objectImpossible.SetActive(false);
				_objectSaleModeItem.SetActive(false);

				// Any one of these conditions blocks the sale: the leader character, a locked
				// entry, membership in any of the three checked decks (-1 means not found), or a
				// territory entry.
				if( _charInvenBasic.GetIndex() == UserDataManager.UserData.GetLeaderChar() ||
					_charInvenBasic.IsLock() ||
					CharDeckManager.GetDuelDeckArrayByInvenIndex(_charInvenBasic.GetIndex()) != -1 ||
					CharDeckManager.GetNewStarDuelDeckArrayByInvenIndex(_charInvenBasic.GetIndex()) != -1 ||
					CharDeckManager.GetGuildDefenceDeckArrayByInvenIndex(_charInvenBasic.GetIndex()) != -1 ||
					_charInvenBasic.IsTerritory())
				{
					_objectImpossible.SetActive(true);
					_objectCharIcon.SendMessage("SetDisable", true);
					_objectCharIcon.SendMessage("SetUsable", false);
				}
				else
				{
					_objectCharIcon.SendMessage("SetDisable", false);
					_objectCharIcon.SendMessage("SetUsable", true);

					_objectSaleModeItem.SetActive(true);
					// Sellable entries show the sale gold value next to the icon; the icon is
					// swapped and resized before the text is set and laid out.
					_objectSaleModeItem.SendMessage("ChangeSpriteByPath", _goldIcon);
					_objectSaleModeItem.SendMessage("MakePixelPerfect");
					_objectSaleModeItem.SendMessage("SetText", _charInvenBasic.GetSaleGoldValue().ToString());
					_objectSaleModeItem.SendMessage("Sort");
				}
				break;
		}

		_objectCharIcon.SendMessage("SetStar", _charBasic);
		_objectCharIcon.SendMessage("SetCharPath", _charInvenBasic.GetCharDesignBasic()._uiIconImageName);
		_objectCharIcon.SendMessage("SetCharType", _charBasic._type);
		_objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_charInvenBasic.GetLevel(), _charBasic._growthInfo._maxLevel));
		
		_objectCharIcon.SendMessage("SetSkillLevel", _charInvenBasic.GetTotalSkillLevel());

		_objectCharIcon.SendMessage("SetRune", _charInvenBasic);

		// Only the first matching state is labelled: current deck, then saved deck, then
		// territory; an entry with none of these hides the label.
		if(CharDeckManager.GetCurrentDeckArrayByInvenIndex(_charInvenBasic.GetIndex()) != -1)
		{
			_objectDeckStateLabel.SetActive(true);
			_objectDeckStateLabel.SendMessage("SetText", LocalTextData.GetLocalText(13));	// 현재 장착된 덱
			_objectDeckStateLabel.SendMessage("SetTextTopGradation", _colorCurrentDeckTop);
			_objectDeckStateLabel.SendMessage("SetTextBottomGradation", _colorCurrentDeckBot);
		}
		else if(CharDeckManager.IsDeckCharCheckByInvenIndex(_charInvenBasic.GetIndex()))
		{
			_objectDeckStateLabel.SetActive(true);
			_objectDeckStateLabel.SendMessage("SetText", LocalTextData.GetLocalText(381));	// 저장된 덱
			_objectDeckStateLabel.SendMessage("SetTextTopGradation", _colorSaveDeckTop);
			_objectDeckStateLabel.SendMessage("SetTextBottomGradation", _colorSaveDeckBot);
		}
		else if(_charInvenBasic.IsTerritory())
		{
			_objectDeckStateLabel.SetActive(true);
			_objectDeckStateLabel.SendMessage("SetText", LocalTextData.GetLocalText(352));	// 영지 덱
			_objectDeckStateLabel.SendMessage("SetTextTopGradation", _colorTerritoryDeckTop);
			_objectDeckStateLabel.SendMessage("SetTextBottomGradation", _colorTerritoryDeckBot);
		}
		else
		{
			_objectDeckStateLabel.SetActive(false);
		}

		// Reapplied last so a redraw keeps the highlight of an already selected entry.
		SetSelectIndexList(_selectIndexList);
	}

	private void SetSelectIndexList(List<uint> _list)
	{
		_selectIndexList = _list;

		// A null list or an empty cell falls through and hides both highlight objects.
		if(_selectIndexList != null && _charInvenBasic != null)
		{
			for(int i = 0; i < _selectIndexList.Count; i++)
			{
				// Stops at the first match; any later duplicates in the list change nothing.
				if(_selectIndexList[i] == _charInvenBasic.GetIndex())
				{
					_objectLineEffect.SetActive(true);
					_objectSaleSelect.SetActive(true);
					return;
				}
			}
		}

		_objectLineEffect.SetActive(false);
		_objectSaleSelect.SetActive(false);
	}

	public void OnClickCharIcon()
	{
		// Clicks do nothing until the grid has supplied a target and an entry.
		if (_objectEventTrigger == null)
			return;

		if(_charInvenBasic == null)
			return;

		if(_charInvenBasic.IsNew())
		{
			_charInvenBasic.RemoveNew();
			// The icon is only refreshed when it is visible, so its new marker disappears at once.
			if(_objectCharIcon.activeSelf)
			{
				_objectCharIcon.SendMessage("SetCharInvenBasic", _charInvenBasic);
			}
		}

		// SHOW_CHAR_VIEWER,	//!< 캐릭터 정보 뷰어를 표출. _ownerCharInvenIndex 필요
		_objectEventTrigger.SendMessage("OnClickIconType", new ViewerCardInfo(1, 0, 0, _charInvenBasic.GetIndex(), 0, null, null, "OnCompleteClose", false, 0));
		// In lock and favorite mode the cell is redrawn after the click, so any state changed by
		// the viewer is shown.
		if(_managementType == InvenManagementType.IMT_LOCK || _managementType == InvenManagementType.IMT_FAVORITE)
		{
			SetCharInvenBasic(_charInvenBasic);
		}
	}

	private void SetCharName()
	{
		CharBasic charBasic = _charInvenBasic.GetCharBasic();

		// The palette is chosen by grow type: 3, then any other positive value, then zero or
		// below; each palette is indexed by star minus one, so a 5-star entry uses element 4 and
		// every array needs at least as many colours as the highest star count.
		if(charBasic._growType == 3)
		{
			_objectCharName.SendMessage("SetTextColor", _colorAwakenCompletChar[(charBasic._star - 1)]);
		}
		else if(charBasic._growType > 0)
		{
			_objectCharName.SendMessage("SetTextColor", _colorAwakeChar[(charBasic._star - 1)]);
		}
		else
		{
			_objectCharName.SendMessage("SetTextColor", _colorNormalChar[(charBasic._star - 1)]);
		}

		_objectCharName.SendMessage("SetText", charBasic._name);
	}
}
