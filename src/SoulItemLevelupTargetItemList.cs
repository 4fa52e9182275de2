/*
 * Manages a scrolling list of soul item growth targets, where each target is a
 * SoulItemGrowthUpRequestData entry holding a target inventory index and its chosen stuff items.
 * Initialize syncs _growthUpDataList with an incoming list of target indices: dropped targets are
 * unselected and freed, and new ones reuse free entries. SetItemList then resets the UIWrapContent
 * range, which drives OnInitializeItem for each pooled grid. A level-up runs OnRequestLevelup
 * (checks and a yes/no box), then OnMsgOk (server request), then OnCompleteLevelupRequest (effect
 * window), then OnCompleteGrowEffect (drop max-level targets, then close or rebuild). An entry
 * whose TargetIndex is 0 is a free slot, and every count and the gold sum skip it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class SoulItemLevelupTargetItemList : MonoBehaviour
{
	/// <summary>
	/// Number of pooled grid objects built in Awake, and also the smallest span the wrap content's
	/// index range is given.
	/// </summary>
	private int _maxGridItem = 3;
	
	public GameObject _objectPanel;
	public GameObject _objectParent;
	public GameObject _objectLevelupContain;
	public GameObject _objectMainWindow;
	public GameObject _objectGrowInventory;
	public GameObject _objectGrowEffectWindow;

	private UIWrapContent _uiWrapContent;
	/// <summary>
	/// Inventory index of the selected target; 0 means none, and SetSelectInvenIndex then falls
	/// back to the first entry.
	/// </summary>
	private uint _curSelectInvenIndex = 0;
	private List<uint> _targetSoulItemList;
	/// <summary>
	/// Entries are never removed: ClearData turns one into a free slot (TargetIndex 0), and
	/// GetGrowthData(0) hands it out again.
	/// </summary>
	private List<SoulItemGrowthUpRequestData> _growthUpDataList = new List<SoulItemGrowthUpRequestData>();
	private List<GameObject> _itemList = new List<GameObject>();
	
	void Awake()
	{
		// The callback is hooked here, so grids created below are filled through OnInitializeItem
		// once the wrap content asks for them.
		_uiWrapContent = gameObject.GetSafeComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		
		Transform myT = transform;
		for(int i=0; i<_maxGridItem; ++i)
		{
			// Each pooled grid starts inactive; OnInitializeItem activates only those with a
			// matching entry.
			GameObject tempObject = Instantiate(Resources.Load("Prefabs/SoulItemWindow/SoulItemLevelupTargetGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform t = tempObject.transform;
			t.parent = myT;
			t.localScale = Vector3.one;
			t.localPosition = Vector3.zero;
			tempObject.SetActive(false);
			_itemList.Add(tempObject);
		}

		// At this point the list is usually empty, and SetItemList then returns at once;
		// Initialize calls it again once data exists.
		SetItemList();
	}
	
	void OnDisable()
	{
		// Every entry is cleared on disable, so a reopened window starts with no targets, though
		// the entry objects stay in the list as free slots.
		for(int i=0, max=_growthUpDataList.Count; i < max; ++i)
		{
			_growthUpDataList[i].ClearData();
		}
	}

	private void OnRequestLevelup()
	{
		// Counts only targets that have at least one stuff item; targets without stuff do not make
		// a request valid.
		int targetCnt = GetLevelupTargetCount();

		if(0 >= targetCnt)
		{
			if((FindObjectManager.instance))
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6601), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return;
		}

		//수련에 필요한 돈 체크
		int currency = GetLevelupCurrency();
		// Needed gold is the sum of LevelupGold over occupied entries, so two targets costing 500
		// and 300 need 800.
		if (currency > UserDataManager.UserData.GetGold())
		{
			if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(ShopTabType.STY_GOLD, false));
			return;
		}
		
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		
		bool bSpecialStuff = IsSpecialStuff();

		if (bSpecialStuff == true)
		{
			stringBuilder.Append(LocalTextData.GetLocalText(6605)).Append("\n");
		}

		//수련대상이 2개 이상일 경우
		if (1 < targetCnt)
		{
			// With three targets that have stuff, the text names the first such target and "@"
			// becomes 2 for the others.
			SoulItemGrowthUpRequestData requestData = GetFirstTargetGrowthData();

			if(null == requestData)
			{
				GameUtil.Log("OnRequestUpgrade GetFirstMaxStuffGrowthData() is null");
				return;
			}

			stringBuilder.Append(LocalTextData.GetLocalText(6606).Replace("#", requestData.GetTargetItemName()).Replace("@", (targetCnt-1).ToString()));
		}

		stringBuilder.Append(LocalTextData.GetLocalText(229).Replace("@", LocalTextData.GetLocalText(6604)));

		if((FindObjectManager.instance))
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(stringBuilder.ToString(), gameObject, MsgBoxType.MSG_YESNO, 0.0f, 2179, 1693));
	}
	
	private void OnMsgOk()
	{
		// The request carries the whole entry list, free slots included, and recomputes the gold
		// total at send time.
		WebServerModule.instance.Request(new CharSoulItemLevelUpRequest(_growthUpDataList, GetLevelupCurrency(), OnCompleteLevelupRequest));
	}
	
	private void OnMsgX()
	{
		
	}

	private void OnCompleteLevelupRequest()
	{
		for(int i=0, max=_growthUpDataList.Count; i < max; ++i)
		{
            // Only targets that now report max level send a growth alarm with their full code;
            // missing items or basics are skipped.
            SoulItemInvenBasic soulItemInven = SoulItemInvenManager.GetSoulItemInvenByIndex(_growthUpDataList[i].TargetIndex);
            
            if(soulItemInven == null)
                continue;

            if(soulItemInven.GetBasic() == null)
                continue;

            if(soulItemInven.GetBasic().IsMaxLevel(soulItemInven.GetLevel()) == false)
                continue;

            ChannelManager.instance.SendAlarm(ElementType.ET_SOUL_ITEM, (int)ChannelAlarmBoardType.CAB_GROWTH, (uint)soulItemInven.GetFullCode());
            
		}

		_objectGrowEffectWindow.SetActive(true);		
		// The trigger object is sent before the data list, so the window already has it when it
		// receives the list to show.
		_objectGrowEffectWindow.SendMessage("SetEventTrigger", gameObject);
		_objectGrowEffectWindow.SendMessage("SetGrowLevelupEffectWindow", _growthUpDataList);
	}

	private void OnCompleteGrowEffect()
	{
		// Stays true only if every occupied entry with item info is at max level; any lower-level
		// target keeps the window open.
		bool moveInven = true;

		for(int i=0, max=_growthUpDataList.Count; i < max; ++i)
		{
			uint targetIndex = _growthUpDataList[i].TargetIndex;
			if(targetIndex == 0)
				continue;

			SoulItemInvenBasic invenItem = _growthUpDataList[i].SoulItemInfo;
			if(invenItem == null)
				continue;

			// A max-level target is removed from the target list and its entry is cleared with 0,
			// which frees it. Other targets are cleared while passing their own index.
			if(invenItem.GetBasic().IsMaxLevel(invenItem.GetLevel()))
			{
				if(_targetSoulItemList.Contains(targetIndex))
				{
					_targetSoulItemList.Remove(targetIndex);
					targetIndex = 0;
				}
			}
			else
			{
				moveInven = false;
			}

			_growthUpDataList[i].ClearData(targetIndex);
		}

		// When all targets are done, the main window is closed; otherwise the selection is reset
		// and the list rebuilt from the remaining targets.
		if(moveInven)
		{
			_objectMainWindow.SendMessage("OnClose");			
		}
		else
		{
			_curSelectInvenIndex = 0;
			Initialize(_targetSoulItemList);
		}
	}

	void Initialize(List<uint>	_targetList)
	{
		// Keeps a reference to the caller's list, not a copy, so the removals in
		// OnCompleteGrowEffect change that same list.
		_targetSoulItemList = _targetList;
		SetDataList(_targetList);

		// _uiWrapContent is only set in Awake, so before then the grid update waits for Awake's
		// own SetItemList call.
		if(_uiWrapContent != null)
			SetItemList();
	}
	
	private void SetDataList(List<uint>	_targetList)
	{
		//기존 리스트와 비교해서 없는 타켓은 해제
		for(int i=0, max=_growthUpDataList.Count; i < max; ++i)
		{
			// Each occupied entry whose target is no longer in the new list gets its stuff and
			// target unselected in the grow inventory, then is freed.
			if(_growthUpDataList[i].TargetIndex == 0)
				continue;

			if(_targetList.Contains(_growthUpDataList[i].TargetIndex))
				continue;

			//재료들도 UnSelect
			for(int j=0, cnt=_growthUpDataList[i]._stuffList.Count; j < cnt; ++j)
			{
				_objectGrowInventory.SendMessage("OnUnSelect", _growthUpDataList[i]._stuffList[j]);
			}

			//타겟도 UnSelect
			_objectGrowInventory.SendMessage("OnUnSelect", _growthUpDataList[i].TargetIndex);
			
			_growthUpDataList[i].ClearData();
		}

		//타겟리스트 갱신
		for(int i=0, max=_targetList.Count; i < max; ++i)
		{
			bool bAdd = false;			
			uint targetIndex = _targetList[i];

			for(int j=0, count=_growthUpDataList.Count; j < count; ++j)
			{
				if(_growthUpDataList[j].TargetIndex == targetIndex)
				{
					bAdd = true;
					break;
				}
			}

			if(!bAdd)
			{
				// A new target takes a free entry or appends one. For example, if the list is [A,
				// B] and only A has an entry, B fills the first free slot.
				SoulItemGrowthUpRequestData data = GetGrowthData(0);
				data.ClearData();
				data.TargetIndex = targetIndex;
				_objectGrowInventory.SendMessage("OnAddGrowTarget", data.TargetIndex);				
			}
		}
		
		// Sorts in descending order of GetListSortValue, which also decides where free slots end
		// up.
		_growthUpDataList.Sort((SoulItemGrowthUpRequestData x,SoulItemGrowthUpRequestData y) => {
			return y.GetListSortValue().CompareTo(x.GetListSortValue());
			});

		SetCurrencyButton();
	}

	/// <summary>
	/// Returns the first entry with this target index or appends a fresh one; with the default 0 it
	/// finds or creates a free slot.
	/// </summary>
	private SoulItemGrowthUpRequestData GetGrowthData(uint _targetIndex = 0)
	{
		for(int i=0, max=_growthUpDataList.Count; i < max; ++i)
			if(_growthUpDataList[i].TargetIndex == _targetIndex)
				return _growthUpDataList[i];
		
		_growthUpDataList.Add(new SoulItemGrowthUpRequestData());
		return _growthUpDataList[_growthUpDataList.Count-1];
	}

	private SoulItemGrowthUpRequestData GetFirstTargetGrowthData()
	{
		for(int i=0, max=_growthUpDataList.Count; i < max; ++i)
		{
			if(_growthUpDataList[i].TargetIndex == 0)
				continue;

			if(_growthUpDataList[i]._stuffList.Count > 0)
				return _growthUpDataList[i];
		}
		
		return null;
	}

	private bool IsSpecialStuff()
	{
		for(int i=0, max=_growthUpDataList.Count; i < max; ++i)
		{
			if(_growthUpDataList[i].TargetIndex == 0)
				continue;

			if(_growthUpDataList[i].IsSpecialStuff())
				return true;
		}

		return false;
	}

	private void RequestStuffList(GameObject _objectTargetSelectWindow)
	{
		_objectTargetSelectWindow.SendMessage("SetStuffList", _growthUpDataList);
	}
			
	/// <summary>
	/// Because minIndex is negative and maxIndex is 0, _realIndex runs 0, -1, -2 and so on, and Abs
	/// turns -2 into entry 2.
	/// </summary>
	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if(gameObject.activeInHierarchy == false)
			return;
		
		int index = Mathf.Abs(_realIndex);
		
		if(index < GetGrowthDataCount())
		{
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetItemList", _objectParent);
			_objectGrid.SendMessage("SetGrowInventory", _objectGrowInventory);
			_objectGrid.SendMessage("SetData", _growthUpDataList[index]);
			_objectGrid.SendMessage("SelectItem", _curSelectInvenIndex);
		}
		else
		{
			_objectGrid.SetActive(false);
			return;
		}
	}
	
	void SetItemList()
	{
		// Returns at once when there are no entries, so SetSelectInvenIndex below can read entry
		// 0.
		if(_growthUpDataList == null || _growthUpDataList.Count == 0)
			return;

		SetSelectInvenIndex();		

		gameObject.SendMessage("ResetChildPositions");
		_objectPanel.SendMessage("Init");

		// A range of -(max(count, 3) - 1) to 0 gives 5 targets a minIndex of -4, and a single
		// target -2, so the full pool is always covered.
		_uiWrapContent.minIndex = -(Mathf.Max(GetGrowthDataCount(), _maxGridItem)-1);
		_uiWrapContent.maxIndex = 0;
		
		_objectGrowInventory.SendMessage("SetSortItemContainList", _curSelectInvenIndex);
		_objectGrowInventory.SendMessage("UpdateGridItem");
	}

	/// <summary>
	/// Keeps the current selection while it is still some entry's target; otherwise it takes the
	/// first entry's target after sorting, which may be 0.
	/// </summary>
	void SetSelectInvenIndex()
	{
		//타겟리스트가 완료 되지 않았을 경우
		if(_curSelectInvenIndex != 0)
		{
			for(int i=0, max=_growthUpDataList.Count; i < max; ++i)
			{
				if(_growthUpDataList[i].TargetIndex == _curSelectInvenIndex)
				{
					return;
				}
			}
		}

		//여기까지 왔다면 타겟리스트를 처음부터 갱신한다.
		_curSelectInvenIndex = _growthUpDataList[0].TargetIndex;
	}

	private void OnSelectItem(uint _invenIndex)
	{
		// Reselecting the same target does nothing, and index 0 is rejected with a log entry.
		if(_curSelectInvenIndex == _invenIndex)
			return;

		if(_invenIndex != 0)
		{
			_curSelectInvenIndex = _invenIndex;
			
			_uiWrapContent.UpdateAllItem();
			
			_objectGrowInventory.SendMessage("SetSortItemContainList", _curSelectInvenIndex);
			_objectGrowInventory.SendMessage("UpdateGridItem");
		}
		else
		{
			GameUtil.Log("CharUpgradeTargetItemList - OnSelectItem InvenIndex is Zero");
		}		
	}

	private void AddStuff(uint _invenIndex)
	{
		// Stuff always goes to the selected target's entry. If AddLevelupStuff refuses it, the
		// inventory is told to unselect the item again.
		SoulItemGrowthUpRequestData data = GetGrowthData(_curSelectInvenIndex);

		if(data.AddLevelupStuff(_invenIndex))
		{
			_uiWrapContent.UpdateAllItem();
			_objectGrowInventory.SendMessage("UpdateGridItem");
			SetCurrencyButton();
		}
		else
		{
			_objectGrowInventory.SendMessage("OnUnSelect", _invenIndex);
		}
	}
	
	void OnSelectStuffCharInfoByInvenIndex(uint _uIndex)
	{
		_objectMainWindow.SendMessage("ShowCharViewer", _uIndex);
	}
	
	void SetCurrencyButton()
	{
		_objectLevelupContain.SendMessage("SetLevelupButton", GetLevelupCurrency());
	}

	int GetGrowthDataCount()
	{
		int count = 0;		
		for(int i=0, max=_growthUpDataList.Count; i < max; ++i)
		{
			if(_growthUpDataList[i].TargetIndex != 0)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Unlike GetGrowthDataCount, this count leaves out targets that have no stuff.
	/// </summary>
	int	GetLevelupTargetCount()
	{
		int count = 0;

		for(int i=0, max=_growthUpDataList.Count; i < max; ++i)
		{
			if(_growthUpDataList[i].TargetIndex == 0)
				continue;

			if(_growthUpDataList[i]._stuffList.Count == 0)
				continue;

			count++;
		}

		return count;
	}

	int GetLevelupCurrency()
	{
		int currency = 0;

		for(int i=0, max=_growthUpDataList.Count; i < max; ++i)
		{
			if(_growthUpDataList[i].TargetIndex == 0)
				continue;

			currency += _growthUpDataList[i].LevelupGold;
		}

		return currency;		
	}
	
	void OnSelectStuffSoulItemInfoByInvenIndex(uint _uIndex)
	{
		_objectMainWindow.SendMessage("ShowSoulItemViewer", _uIndex);
	}
	
	void OnChangeAutoSelectSetting()
	{
		_objectGrowInventory.SendMessage("SetSortItemContainList", _curSelectInvenIndex);
		_objectGrowInventory.SendMessage("UpdateGridItem");
	}
	
	void AllAutoSelect()
	{
		gameObject.SendMessage("ResetChildPositions");
		_objectPanel.SendMessage("Init");
		
		GameUtil.ActiveLoadingCircle(true);

		// Stopping by name before starting means repeated calls restart the single coroutine
		// instead of running several at once.
		StopCoroutine("StartAutoSelect");
		StartCoroutine("StartAutoSelect");
	}
	
	/// <summary>
	/// For each occupied entry, sends SetAllAutoSelect with its target to every active pooled grid,
	/// unless that target is at max level. It waits 0.3 s between entries and finally turns off the
	/// loading circle that AllAutoSelect turned on.
	/// </summary>
	IEnumerator StartAutoSelect()
	{
		int _tagertItemCount = 0;

		for(int i=0, max=_growthUpDataList.Count; i < max; ++i)
		{
			if(_growthUpDataList[i].TargetIndex == 0)
				continue;

			for(int j=0, cnt=_itemList.Count; j < cnt; ++j)
			{
				if(i >= _itemList.Count)
				{
					// Once the entry position reaches the pool size, the panel scrolls to i times
					// itemSize; for example, i = 3 with itemSize 100 gives 300.
					_objectPanel.SendMessage("SetMovePanelLastPosition", (float)(i*_uiWrapContent.itemSize));
				}

				if(!_itemList[j].activeInHierarchy || _growthUpDataList[i].IsTargetMaxLevel())
					continue;

				_itemList[j].SendMessage("SetAllAutoSelect", _growthUpDataList[i].TargetIndex);
			}

			_tagertItemCount++;
			yield return new WaitForSeconds(0.3f);
		}

		// After the loop, the panel moves to the position after the last handled target when there
		// were at least as many targets as pooled grids.
		if(_tagertItemCount >= _itemList.Count)
		{
			_objectPanel.SendMessage("SetMovePanelLastPosition", (float)(_tagertItemCount*_uiWrapContent.itemSize));
		}

		GameUtil.ActiveLoadingCircle(false);		
	}				
}
