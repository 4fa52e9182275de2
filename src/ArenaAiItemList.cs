/*
 * Builds a recycling, wrap-scrolled list of PvE arena AI opponents. Awake creates a fixed pool of
 * hidden item prefabs under this object, sized from the AI count. Each OnEnable starts a coroutine
 * that rebuilds the item data from ArenaBattleInfoData, sets the wrap index range and scrolls the
 * panel to a start item. From then on UIWrapContent calls OnInitializeItem for each visible slot,
 * which activates that slot and sends it the matching data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaAiItemList : MonoBehaviour
{
	public GameObject _objectPanel;
	public GameObject _ownerWindow;
	
	private UIWrapContent _uiWrapContent;
	private List<ArenaAiItemData> _itemBasicList = new List<ArenaAiItemData>();
	
	private int _maxScreenCount = 5;
	private int _minGridCount = 6;
	
	//====================================================
	// Initialize
	//====================================================
	void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		
		// The slot count is the largest of 5, 6 and 51% of the AI count, truncated. For example,
		// 20 AIs give (int)10.2 = 10 slots, while 8 AIs give max(5, max(6, 4)) = 6.
		int _gridCount = Mathf.Max(_maxScreenCount, Mathf.Max(_minGridCount, (int)((float)ArenaBattleInfoData.GetPvEArenaBattleAIBasicCount()*0.51f))); //ai 몇명인지에 따른 그리드 갯수 조절
		Transform _thisTransform = gameObject.transform;
	
		for(int index=0; index<_gridCount; ++index)
		{
			GameObject _object = Instantiate(Resources.Load("Prefabs/ArenaGUI/ArenaAIListItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform _transform = _object.transform;
			
			_transform.parent = _thisTransform;
		    _transform.localScale = Vector3.one;
			_transform.localPosition = Vector3.zero;
			// Each slot gets the owner window as its event target and then starts hidden. Slots
			// only become active in OnInitializeItem.
			_object.SendMessage("SetEventTrigger", _ownerWindow);
			_object.SetActive(false);
		}
	}
	//====================================================
	// Function
	//====================================================
	void OnEnable()
	{
		StartCoroutine("SetArenaAIBattleList");
	}

	IEnumerator SetArenaAIBattleList()
	{
		// Defers the rebuild by one frame after enabling.
		yield return null;
		
		_itemBasicList.Clear();
		
		List<ArenaBattleAIBasic> _aiBasicList = ArenaBattleInfoData.GetPvEModeArenaBattleAIBasicList();
		for(int i=0,imax=_aiBasicList.Count; i<imax; ++i)
		{
			_itemBasicList.Add(new ArenaAiItemData(_aiBasicList[i]));
		}
		
		// The range runs from -(count-1) up to 0, so realIndex is zero or negative, and
		// OnInitializeItem takes its absolute value as the data index. With 10 items the range is
		// -9..0.
		_uiWrapContent.minIndex = -( _itemBasicList.Count - 1);
		_uiWrapContent.maxIndex = 0;

		if(_itemBasicList == null)
		{
			GameUtil.Log("_itemBasicList is null");
	        yield break;
		}
		
		int _selectArray = 0;
		for(int i=0, imax = _itemBasicList.Count; i<imax; ++i)
		{
			// The loop keeps the last index whose open rating is below the player's top rating,
			// not the first one. If no entry qualifies, the index stays 0.
			if(_itemBasicList[i].GetAIBasic()._stageOpenRating < ArenaManager.GetArenaTopRating())
				_selectArray = i;			
		}
		// The start index is clamped so that a full screen of items follows it. For example, 10
		// items with a selection of 8 give min(8, 10-5) = 5.
		StartPosition( Mathf.Min( _selectArray, _itemBasicList.Count - _maxScreenCount )); //초기시작 지점 설정
	}
	//=========================================
	// 최초 오픈시 위치 설정
	//=========================================
	void StartPosition(int _position)
	{
		gameObject.SendMessage("ResetChildPositions");
		if(_objectPanel)
		{
			_objectPanel.SendMessage("Init");
			// The panel offset is the start index times the item size, so index 5 with an itemSize
			// of 100 moves the panel by 500.
			_objectPanel.SendMessage("SetMovePanel", (float)(_position*_uiWrapContent.itemSize));
		}
	}

	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if(gameObject.activeInHierarchy == false) //껏다 오프시 그리드 아이템이 두번 생성됨(날짜가 지났다면) , 안정성 검사
			return;
			
		int _index = Mathf.Abs(_realIndex);
		
		// Slots past the end of the data are left as they are, so surplus pooled slots stay
		// hidden.
		if(_index >= _itemBasicList.Count) //ai 세팅정보 초과시 강제 종료
			return;

		_objectGrid.SetActive(true);
		_objectGrid.SendMessage("SetArenaAiItemData", _itemBasicList[_index]);
	}
}
