/*
 * Shows a scrolling list of inventory characters that can be placed into the battle deck, and
 * places them. Awake builds a fixed pool of icons that the wrap content recycles. One frame after
 * the window is enabled, the list is sorted and scrolled to the top. SortList filters the
 * inventory and puts usable characters ahead of unusable ones, and OnInitializeItem fills each
 * recycled icon from that list. Selecting an icon stores its inventory index, and a later
 * deck-grid message tries to place that character into the chosen slot, sending any rejection to
 * the owner window; most state changes end in UpdateGridItem, which re-sorts and redraws every
 * icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleReadyExtendCharInven : MonoBehaviour
{
	public GameObject _objectPanel = null;			// UITableContent를 포함한 GameObject
	public GameObject _ownerWindow = null;			// gridcharinfo.cs가 있는 게임 오브젝트
	public GameObject _objectEmptyText = null;		// "기체가 없습니다." 텍스트가 붙어있는 오브젝트

	private UIWrapContent _uiWrapContent = null;

	/// <summary>
	/// Set code that SortList filters by, used only while the state is INVEN_SET_EFFECT.
	/// </summary>
	private int _selectSetCode = 0;
	/// <summary>
	/// Inventory index of the selected character, where 0 means no selection; every cancel and
	/// every successful deck placement resets it to 0.
	/// </summary>
	private uint _selectInvenIndex = 0;

	private enum InvenState
	{
		INVEN_DEFAULT = 0,
		INVEN_SET_EFFECT,
	};
	private InvenState _invenState = InvenState.INVEN_DEFAULT;

	private List<CharInvenBasic> _itemSortList = new List<CharInvenBasic>();
	/// <summary>
	/// Size of the icon pool, and also the smallest wrap range that SortList sets.
	/// </summary>
	public int _maxGridItem = 13;


	#region UNITY_FUNCTION
	void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform gridTransform = gameObject.transform;
		for(int i = 0, max = _maxGridItem; i < max; ++i)
		{
			GameObject newObject = Instantiate(Resources.Load("Prefabs/BattleReadyGUI/BattleReadyExtendCharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform newTransform = newObject.transform;
			newTransform.parent = gridTransform;
			newTransform.localScale = Vector3.one;
			newTransform.localPosition = Vector3.zero;
			// Pooled icons start inactive, and OnInitializeItem turns on only those that receive a
			// list entry.
			newObject.SetActive(false);
		}
	}
	private void OnEnable()
	{
		_selectSetCode = 0;
		_selectInvenIndex = 0;
		_invenState = InvenState.INVEN_DEFAULT;

		// Each time the window opens, sorting goes back to type 1 descending, which makes SortList
		// use the secondary key 5.
		UserDataManager.BattleCharInvenSortType = 1;
		UserDataManager.BattleCharInvenSortDescending = true;
		// Sorting and positioning run one frame later, in EnableDelay.
		StartCoroutine(EnableDelay());
	}
	IEnumerator EnableDelay()
	{
		yield return null;

		SortList();
		StartPosition(0);
	}
	#endregion

	#region MY_METHOD
	/// <summary>
	/// Entering set mode makes SortList keep only the inventory indices that belong to the given
	/// set code.
	/// </summary>
	void SetSelectSetEffect(int _setCode)
	{
		_selectSetCode = _setCode;
		_invenState = InvenState.INVEN_SET_EFFECT;
		UpdateGridItem();
	}
	void SetDefaultInventory()
	{
		// If the inventory is already in the default state, nothing changes, so the re-sort and
		// redraw are skipped.
		if(_invenState == InvenState.INVEN_DEFAULT)
			return;

		_invenState = InvenState.INVEN_DEFAULT;
		UpdateGridItem();
	}

	void SetCharSortCommit()
	{
		_invenState = InvenState.INVEN_DEFAULT;
		StartPosition(0);
		UpdateGridItem();
	}
	void SortList()
	{
		_itemSortList.Clear();

		BattlePlayData playData = BattlePlayManager.GetOwnerPlayData();

		if (playData == null)
			return;

		List<uint> list = null;
		if (_invenState == InvenState.INVEN_SET_EFFECT)
		{
			list = CharInvenManager.GetInvenIndexArrayListBySetCode(_selectSetCode);
		}

		// Picks the secondary sort key: sort types 2 to 5 map to 1 to 4, and any other type,
		// including 1, maps to 5. For example, type 3 gives sub 2.
		int sub = 5;
		if(UserDataManager.BattleCharInvenSortType == 2)		sub = 1;
		else if(UserDataManager.BattleCharInvenSortType == 3)	sub = 2;
		else if(UserDataManager.BattleCharInvenSortType == 4)	sub = 3;
		else if(UserDataManager.BattleCharInvenSortType == 5)	sub = 4;

		SortInfoData sortInfo = new SortInfoData(UserDataManager.BattleCharInvenSortType, UserDataManager.BattleCharInvenSortDescending, true, sub);
		List<CharInvenBasic> charItemList = CharInvenManager.CharItemListSortByType(sortInfo, null);

		int countUseable = 0;
		for (int i = 0, count = charItemList.Count; i < count; ++i)
		{
			CharInvenBasic charInvenBasic = charItemList[i];
			if(charInvenBasic == null)
				continue;

			// Characters already in the owner's deck are left out, so a character disappears from
			// the list once it is placed.
			if (playData.IsDeckAlreadyInvenIndex(charInvenBasic.GetIndex()))
				continue;

			if(list != null && list.Contains(charInvenBasic.GetIndex()) == false)
				continue;

			if(charInvenBasic.GetCharBasic()._growType < 0)	// 임시 성장 타입은 전투 편성에서 배제
				continue;

			// In star duel setup, characters above the group code limit and banned characters are
			// also left out.
			if(BattlePlayManager.IsNewStarDuelSettingMode())
			{
				if(charInvenBasic.GetCharBasic()._groupCode > NewStarDuelData.GetData()._charLimitGroupCode)
					continue;
				if(NewStarDuelManager.CheckBanChar(charInvenBasic.GetCharBasic().GetUniqueCode()))
					continue;
			}

			bool isUsable = IsUsableChar(charInvenBasic);
			if (isUsable)
			{
				// Usable characters are inserted at the running count and unusable ones are
				// appended, so both groups keep their sorted order. For example, sorted A
				// (unusable), B, C (usable) becomes B, C, A.
				_itemSortList.Insert(countUseable, charInvenBasic);
				++countUseable;
			}
			else
				_itemSortList.Add(charInvenBasic);
		}

		_uiWrapContent.minIndex = 0;
		// maxIndex is never below _maxGridItem - 1. With 4 items it is 12 and the extra slots are
		// hidden by OnInitializeItem; with 20 items it is 19.
		_uiWrapContent.maxIndex = Mathf.Max(_maxGridItem, _itemSortList.Count) - 1;
		_objectEmptyText.SetActive(_itemSortList.Count == 0);
	}
	private bool IsUsableChar(CharInvenBasic _basic)
	{
		// The territorial defence and world boss or training checks replace the character type
		// result instead of combining with it.
		bool isUsable = BattlePlayManager.IsUsableCharType(_basic.GetCharType());
		if(BattlePlayManager.IsTerritorialDefenceAllocate())
			isUsable = !_basic.IsTerritory();
		else if(BattlePlayManager.IsWorldBossOrTraing())
			isUsable = WorldBossData.IsRequireStar(_basic.GetStar());
		return isUsable;
	}
	void UpdateGridItem()
	{
		SortList();
		_uiWrapContent.UpdateAllItem();
	}
	void StartPosition(int _position)
	{
		// Resets the child positions, then scrolls the panel by position times itemSize, so
		// position 0 returns to the start.
		gameObject.SendMessage("ResetChildPositions");
		if (_objectPanel)
		{
			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
		}
	}
	#endregion

	#region CALLBACK
	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if(gameObject.activeInHierarchy == false)
			return;

		BattlePlayData playData = BattlePlayManager.GetOwnerPlayData();

		if (playData == null)
			return;

		int deckCost = playData.GetDeckCost();

		int itemCount = _itemSortList.Count;
		// Negative real indices are folded to their absolute value before the bounds check.
		int itemIndex = Mathf.Abs(_realIndex);
		if (itemIndex < itemCount)
		{
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetEventTrigger", gameObject);
			_objectGrid.SendMessage("SetDeckCost", deckCost);
			// Each icon receives the current selection so it can show whether it is the selected
			// one.
			_objectGrid.SendMessage("OnSelectIndex", _selectInvenIndex);
			_objectGrid.SendMessage("SetCharInvenBasic", _itemSortList[itemIndex]);
		}
		else
			_objectGrid.SetActive(false);
	}

	/// <summary>
	/// Selects the first entry in the list. Because OnSelectTrigger toggles, this cancels the
	/// selection if that entry is already selected.
	/// </summary>
	void OnFixedFirstCharSelect()
	{
		if(_itemSortList.Count == 0)
			return;

		OnSelectTrigger(_itemSortList[0].GetIndex());
	}

	/// <summary>
	/// Tries to place the selected character into deck slot _selectGrid. A missing selection or an
	/// out-of-range slot returns silently, and friend or escort slots are refused with the disabled
	/// sound. The remaining rules are checked in order, and only the first one that fails reports
	/// its message.
	/// </summary>
	void OnChangeDeckCharGridIndex(int _selectGrid)		// 덱의 인덱스
	{
		BattlePlayData playData = BattlePlayManager.GetOwnerPlayData();

		if (playData == null)
			return;

		CharInvenBasic charInvenBasic = CharInvenManager.GetCharInvenByIndex(_selectInvenIndex);
		if (charInvenBasic == null)
			return;

		List<BattleCharData> list = playData.GetBattleCharDataList();
		if (_selectGrid < 0 || _selectGrid >= list.Count)
			return;

		if (list[_selectGrid].IsBattleCharByFriend() || list[_selectGrid].IsBattleCharByEscort())
		{
			GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._touchDisable);
			return;
		}

		// Stays true for every rule that fails and for a CharDeckIn call that returns false, so
		// each failure path plays the disabled sound exactly once.
		bool failSound = true;

		if (BattlePlayManager.IsUsableCharType(charInvenBasic.GetCharType()) == false)
			_ownerWindow.SendMessage("MessageSpecialModeNotUsableCharType", charInvenBasic.GetCharType());
		else if (playData.IsDeckInsertCheckCost(_selectInvenIndex, list[_selectGrid].GetBattleInvenIndex()) == false)
			_ownerWindow.SendMessage("MessageDeckInCostFailed");
		else if (playData.IsDeckAlreadyCharCode(_selectGrid, charInvenBasic.GetUniqueCode()))
			_ownerWindow.SendMessage("MessageDeckInCharCodeAlready");
		else if(list[_selectGrid].GetChar() == null && BattlePlayManager.IsMaxDeckCharCountLimit(false))
			_ownerWindow.SendMessage("MessageDeckInCharCountFailed");
		else if(BattlePlayManager.IsTerritorialDefenceAllocate() && charInvenBasic.IsTerritory())
			_ownerWindow.SendMessage("MessageTerritorialDefenseChar");
		else if(BattlePlayManager.IsWorldBossOrTraing() && WorldBossData.IsRequireStar(charInvenBasic.GetStar()) == false)
			_ownerWindow.SendMessage("MessageWorldBossRequireStar");
		else if (BattlePlayManager.IsNewStarDuelSettingMode() && NewStarDuelManager.CheckDeckIn(charInvenBasic.GetCharBasic()._groupCode, list[_selectGrid].GetChar()) == false)
			_ownerWindow.SendMessage("MessageNewStarDuelGroupCodeMaxUse");
		else if (playData.CharDeckIn(charInvenBasic, _selectGrid))
		{
			failSound = false;
			// The selection is cleared before UpdateGridItem, so the icons redraw without a
			// highlight and the placed character is filtered out of the list.
			_selectInvenIndex = 0;
			_ownerWindow.SendMessage("OnCharChangeCancel");
			UpdateGridItem();
			_ownerWindow.SendMessage("ChangeCostHelp");
			_ownerWindow.SendMessage("OnOwnerCharDeckIn", _selectGrid);
			_ownerWindow.SendMessage("UpdateSetEffectList", BattlePlayManager.GetOwnerTeam());

			GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._deckAddCharacter);
		}

		if (failSound)
			GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._touchDisable);
	}

	void OnUnSelect()
	{
		_selectInvenIndex = 0;
		UpdateGridItem();
	}
	/// <summary>
	/// Selecting the index that is already selected cancels it; any other index replaces the
	/// selection. Both cases notify the owner window and redraw the list.
	/// </summary>
	void OnSelectTrigger(uint _invenIndex)
	{
		if (_selectInvenIndex == _invenIndex)
		{
			_selectInvenIndex = 0;
			_ownerWindow.SendMessage("OnCharChangeCancel");
		}
		else
		{
			_selectInvenIndex = _invenIndex;
			_ownerWindow.SendMessage("OnCharChangeSelect", _selectInvenIndex);
		}
		UpdateGridItem();
	}
	#endregion
}
