/*
 * Feeds a recycled scrolling list of mission entries for one mission category through
 * UIWrapContent. Awake creates four grid items for the wrap content to reuse. InitializeInventory
 * stores the category, tells the mission window to set itself up, rebuilds and sorts the entries,
 * and scrolls back to the start. OnInitializeItem maps each recycled slot to an entry by its real
 * index. Claiming a reward sends the request and rebuilds the list at once. The server callback
 * may rebuild again and always notifies the mission window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WeekMissionInventory : MonoBehaviour 
{
	public GameObject _objectPanel;
	public GameObject _objectMissionWindow;
	public GameObject _objectEmpty;

	private	UIWrapContent _uiWrapContent;
	private List<MissionInvenBasic> _itemSortList = new List<MissionInvenBasic>();
	/// <summary>
	/// The number of grid objects created. It is also the smallest number of indices the scroll
	/// range covers.
	/// </summary>
	private int _maxGridItem = 4;

	private int _currentCategory;

	//-------------------------------------------------------------
	private void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();

		_uiWrapContent.onInitializeItem	= OnInitializeItem;

		Transform gridTransform = gameObject.transform;
		for(int i = 0; i < _maxGridItem; ++i)
		{
			GameObject newObject		= Instantiate(Resources.Load("Prefabs/MissionGUI/MissionGridItem", typeof(GameObject))as GameObject, Vector3.zero, Quaternion.identity);
			Transform newTransform		= newObject.transform;
			newTransform.parent			= gridTransform;
			newTransform.localScale	= Vector3.one;
			newTransform.localPosition	= Vector3.zero;
			// Each item is given this object as its event trigger while briefly active, then stays
			// hidden until OnInitializeItem shows it.
			newObject.SetActive(true);
			newObject.SendMessage("SetEventTrigger", gameObject);
			newObject.SetActive(false);
		}
	}

	//-------------------------------------------------------------
	private void InitializeInventory(int _category)
	{
		// Stops any coroutine on this component before the category changes.
		StopAllCoroutines();

		_currentCategory = _category;
		_objectMissionWindow.SendMessage("SetWindow", _currentCategory);
		UpdateMissionInvenList();
		SortItemList();
		StartPosition(0);
	}

	//-------------------------------------------------------------
	private void SortItemList()
	{
		_objectEmpty.SetActive(_itemSortList.Count == 0);

		if(_itemSortList.Count > 0)
		{
			_itemSortList.Sort(delegate(MissionInvenBasic x, MissionInvenBasic y)
			{
				// Sorts in descending order by sort point, because y is compared with x. An entry
				// with point 9 comes before one with point 3. List.Sort is unstable, so entries
				// with equal points may swap.
				return y.GetSortPoint().CompareTo(x.GetSortPoint());
			});

			// Indices run downward from 0. Ten entries give minIndex -9. Two entries still give
			// -3, so all four slots get an index and the extra slots show NoneInvenBasic.
			_uiWrapContent.minIndex = -(Mathf.Max(_maxGridItem, _itemSortList.Count) - 1);
			_uiWrapContent.maxIndex = 0;
		}
		else
		{
			// With no entries the range is the single index 0, and each slot is hidden in
			// OnInitializeItem.
			_uiWrapContent.minIndex = 0;
			_uiWrapContent.maxIndex = 0;
		}
	}
	
	//-------------------------------------------------------------
	private void StartPosition(int _position)
	{
		gameObject.SendMessage("ResetChildPositions");

		if(_objectPanel)
		{
			_objectPanel.SendMessage("Init");
			// The scroll offset is the position times the item size. InitializeInventory always
			// passes 0.
			_objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
		}
	}
	
	//-------------------------------------------------------------
	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		// Callbacks that arrive while this object is inactive leave the slot untouched.
		if(!gameObject.activeInHierarchy){ return; }

		if(_itemSortList.Count == 0)
		{
			_objectGrid.SetActive(false);
		}
		else
		{
			_objectGrid.SetActive(true);

			int _itemListCount = _itemSortList.Count;
			// The range set in SortItemList makes real indices zero or negative, so the absolute
			// value is the list position. For example, a real index of -2 maps to entry 2.
			int _index = Mathf.Abs(_realIndex);

			if(_index < _itemListCount){
				_objectGrid.SendMessage("CreateInvenBasic", _itemSortList[_index]);
			} else {
				_objectGrid.SendMessage("NoneInvenBasic");
			}
		}
	}

	//-------------------------------------------------------------
	private void OnRewardItem(MissionInvenBasic _basic)
	{
		// An entry with index 0, or one still waiting to be inserted, is only logged.
		if(_basic.GetMissionInvenIndex() == 0 || _basic.IsInsertWaitBasic()) { GameUtil.Log("OnRewardItem None Index"); return; }

		// The list is rebuilt from MissionManager right after the request, without waiting for the
		// reply. Whether the claimed entry stays out depends on the state ReceiveReward leaves it
		// in.
		WebServerModule.instance.Request(new MissionRewardRequest(_basic.GetMissionInvenIndex(), null, OnCompletRewardRequest));
		_basic.ReceiveReward();
		_itemSortList.Remove(_basic);
		UpdateMissionInven();
	}

	//-------------------------------------------------------------
	private void OnCompletRewardRequest()
	{
		// Rebuilds again only while the category still has cleared missions. The mission window is
		// notified either way.
		if(MissionManager.GetClearCount(_currentCategory) > 0)
		{
			UpdateMissionInven();
		}

		_objectMissionWindow.SendMessage("OnCompleteMissionReward");
	}

	//---------------------------------------------------
	private void UpdateMissionInvenList()
	{
		List<MissionInvenBasic> _missionInventoryList = MissionManager.GetMissionInvenBasicListByTerm(_currentCategory);
		
		_itemSortList.Clear();
		if(_missionInventoryList != null)
		{
			for(int i = 0; i < _missionInventoryList.Count; ++i)
			{
				MissionDataBasic _dataBasic = MissionData.GetMissionDataBasicByCode(_missionInventoryList[i].GetMissionInvenCode());
				// An entry whose prior mission is incomplete is logged and left out. An entry in
				// MISSIONSTATE_NONE is left out silently. Every other entry is kept.
				if(!MissionData.IsPriorMissionComplete(_dataBasic._priorMissionCode))
				{
					GameUtil.Log("MissionInventory : MissionData.IsPriorMissionComplete (" + _dataBasic._priorMissionCode + ") = false");
				}
				else if(_missionInventoryList[i].GetMissionInvenState() == MissionState.MISSIONSTATE_NONE) { continue; }
				else
				{
					_itemSortList.Add(_missionInventoryList[i]);
				}
			}
		}
	}

	//-------------------------------------------------------------
	private void UpdateMissionInven()
	{
		UpdateMissionInvenList();
		SortItemList();

		_uiWrapContent.UpdateAllItem();
	}
	
	//-------------------------------------------------------------
	private void OnEndTimer()
	{
		// When the timer ends, the list is emptied without re-reading data. This shows the empty
		// marker and collapses the range to index 0.
		_itemSortList.Clear();
		SortItemList();
		_uiWrapContent.UpdateAllItem();
	}

	//-------------------------------------------------------------
	private void SetSelectTarget(MissionDataBasic _missionDataBasic)
	{
		// Passes the mission's window type and sub-index up to the mission window, which relays
		// them to the move controller.
		_objectMissionWindow.SendMessage("SelectTarget", new UIMoveControllerBasic(_missionDataBasic._windowType, _missionDataBasic._windowSubIndex));
	}

	//-------------------------------------------------------------
	private void OnSelectRewardIcon(MissionRewardPropeties _propeties)
	{
		if(FindObjectManager.instance != null)
		{
			// Opens the card viewer for the reward icon only when a FindObjectManager exists.
			FindObjectManager.instance.SetViewer(new ViewerCardInfo(_propeties._elementType, _propeties._resourceCode, _propeties._count));
		}
	}
}
