/*
 * Builds a recycled list of tier reward rows for NGUI's UIWrapContent. Awake creates a fixed pool
 * of ArenaRankingRewardItem prefabs and hooks OnInitializeItem. OnEnable sets the index range, and
 * Initialize scrolls the panel near the player's current tier. The wrap content then reports real
 * indices, which are mapped to tier data and sent to each row.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaRewardGridList : MonoBehaviour
{
	public GameObject _objectPanel;

	private List<GameObject> 			_itemList = new List<GameObject>();
	private List<ArenaBattleTierBasic> 	_itemBasicList;
	private int							_currentTierIndex;
	private UIWrapContent				_uiWrapContent;
	
	//계급이 7개 초과가 될 경우 이 값을 변경해 줘야 한다. 초과되는 값이 날라갈 경우가 있음
	private int		_maxScreenCount = 7;

	private void Awake()
	{
		if(null == _itemBasicList)
		{
			_itemBasicList = ArenaBattleInfoData.GetTierBasicList();
		}

		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		// The pool holds at least _maxScreenCount rows; for example 20 tiers give max(7,
		// (int)10.2) = 10 rows.
		int max = Mathf.Max(_maxScreenCount, (int)((_itemBasicList.Count) * 0.51f));

		Transform parent = transform;
		for(int i=0; i<max; ++i)
		{
			GameObject grid = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ArenaGUI/ArenaRankingRewardItem", typeof(GameObject))
                , Vector3.zero
                , Quaternion.identity);
			Transform trans = grid.transform;
			trans.parent = parent;
			trans.localScale = Vector3.one;
			trans.localPosition = Vector3.zero;
			grid.SetActive(false);
			_itemList.Add(grid);
		}
	}
	
	private void OnEnable()
	{
		// Real indices run from -(Count-1) to 0, which is why OnInitializeItem takes the absolute
		// value.
		_uiWrapContent.minIndex = -(_itemBasicList.Count-1);
		_uiWrapContent.maxIndex = 0;
	}
	
	private void Initialize()
	{
		int startPoint = 0;
		//화면에 보이는 티어가 1개만 있으면 가운데 움직임 자체 안됨
		ArenaBattleTierBasic arenaTierBasic = ArenaManager.GetCurrentArenaTierBasic();
		_currentTierIndex = arenaTierBasic._index;
		// The view starts one tier before the current one and is clamped so the last screen stays
		// full; with 10 tiers and current index 8 the start is min(7, 10 - 6) = 4.
		startPoint = Mathf.Max(0, _currentTierIndex-1);

		StartPosition(Mathf.Min(startPoint, _itemBasicList.Count - (_maxScreenCount-1)));
		_uiWrapContent.UpdateAllItem();
	}
	
	private void StartPosition(int _position)
	{
		gameObject.SendMessage("ResetChildPositions");
		
		if(_objectPanel)
		{
			_objectPanel.SendMessage("Init");
			// The panel offset is the start row multiplied by the wrap item size.
			_objectPanel.SendMessage("SetMovePanel", (float)(_position*_uiWrapContent.itemSize));
		}
	}
	
	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		// Nothing happens while the list is inactive, and rows past the end of the tier list are
		// left unchanged.
		if(!gameObject.activeInHierarchy) return;
		
		int setIndex = Mathf.Abs(_realIndex);
		
		if(setIndex >= _itemBasicList.Count) return;
		
		_objectGrid.SetActive(true);
		// The tier index is sent first so that the focus check in SetArenaBattleTierBasic sees the
		// current value.
		_objectGrid.SendMessage("CurrentTierIndex", _currentTierIndex);
		_objectGrid.SendMessage("SetArenaBattleTierBasic", _itemBasicList[setIndex]);
	}
}
