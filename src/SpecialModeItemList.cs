/*
 * Fills a recycled NGUI list with special mode battle entries for the mode and tab stored in
 * SpecialModeManager. Awake builds a fixed pool of rows and makes this object each row's event
 * trigger. SetSpecialModeWindowData reloads the entries, sets the wrap index range and resets
 * scrolling. OnInitializeItem binds an entry to each row as it scrolls into view, and the rows'
 * button messages come back here to be relayed to the owner window.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialModeItemList : MonoBehaviour 
{
	public GameObject		_objectPanel		= null;

	public GameObject		_ownerWindow		= null;

	private UIWrapContent	_uiWrapContent		= null;

	private List<SpecialModeBattleBasic> _sortList	= null;

	/// <summary>
	/// Number of pooled rows. The rows are reused while scrolling, so this bounds the objects
	/// created, not the number of entries shown.
	/// </summary>
	private int				_maxGridItem		= 7;

	void Awake()
	{		
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform wrapTransform = gameObject.transform;
		
		for(int i = 0 ; i < _maxGridItem ; ++i)
		{			
			GameObject objectGrid = Instantiate(Resources.Load("Prefabs/SpecialModeWindow/SpecialModeListItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;			
			Transform t = objectGrid.transform;
			t.parent = wrapTransform;
			t.localScale = Vector3.one;
			t.localPosition = Vector3.zero;
						 
			// Makes this list the receiver of the row's OnBattleReady and BattleRepeatSetting
			// messages.
			objectGrid.SendMessage("SetEventTrigger", gameObject);
			objectGrid.SetActive(false);
		}
	}
	
	void SetSpecialModeWindowData()
	{
		SortList();		
		
		StartPosition(0);		
	}

	void SortList()
	{	
		_sortList = SpecialModeData.GetSpecialModeBasicListByTypeAndTabIndex(SpecialModeManager.GetCurrentModeType(), SpecialModeManager.GetCurrentTabIndex());

		if(_sortList == null)
		{
			GameUtil.Log("SpecialModeItemList sortList is null ModeType :  " + SpecialModeManager.GetCurrentModeType() + " TabIndex : " + SpecialModeManager.GetCurrentTabIndex());
			return;
		}
		
		// Real indices run from 0 down to a negative bound. With 10 entries the range is -9 to 0,
		// and OnInitializeItem maps it back to 0 through 9 with Mathf.Abs.
		_uiWrapContent.minIndex = -(_sortList.Count - 1);
   		_uiWrapContent.maxIndex = 0;					
	}

	void IsCheckSortItem(int _index)
	{
		SpecialModeType type = SpecialModeManager.GetCurrentModeType();
	}
		
	void StartPosition(int _position)
	{
		gameObject.SendMessage("ResetChildPositions");

		if(_objectPanel)
		{
			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
		}
	}
	
	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if(gameObject.activeInHierarchy == false)
			return;

		if(_sortList == null)
			return;
		
		int index = Mathf.Abs(_realIndex);
		
		// Rows whose index falls past the entry count are hidden, so a list shorter than the pool
		// shows no stale rows.
		if(index < _sortList.Count)
		{			
			_objectGrid.SetActive(true);		
			_objectGrid.SendMessage("SetSpecialModeBattleBasic", _sortList[index]);
			_objectGrid.SendMessage("SetButtonAndSpecialModeWindowData");
		}
		else
		{
			_objectGrid.SetActive(false);
		}
	}

	void OnBattleReady(SpecialModeBattleBasic _basic)
	{
		_ownerWindow.SendMessage("SpecialModeBattleReady", _basic);
	}
	
	void BattleRepeatSetting(SpecialModeBattleBasic _basic)
	{	
		FindObjectManager.instance.OpenBackgroundBattleWindowByBasic(_basic, _ownerWindow);
	}
}
