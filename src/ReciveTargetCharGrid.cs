/*
 * Scrolling grid of characters the player can pick as a receive target, built on UIWrapContent
 * over four pooled rows of five entries. Awake builds the rows and wires each entry to report to
 * the owner window. SetCharList stores the list, sets the scroll range and scrolls to the top, and
 * OnInitializeItem fills each row from its slice of the list. The list is dropped on disable, so
 * rows stay unfilled until SetCharList is called again.
 */
using UnityEngine;

public class ReciveTargetCharGrid : MonoBehaviour {
	
	public GameObject _objectPanel;	
	public GameObject _ownerWindow;
	private UIWrapContent _uiWrapContent;
	private System.Collections.Generic.List<SelectItemBoxDataBasic> _itemCharList;
	
	private System.Collections.Generic.List<GameObject> _itemList = new System.Collections.Generic.List<GameObject>();
	private int _maxGridItem = 4;
	private int _itemInMaxItem = 5;
	
	void Awake () {
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();		
		_uiWrapContent.onInitializeItem = OnInitializeItem;		
		Transform _gridTransform = transform;
		for(int cnt = 0; cnt < _maxGridItem; ++cnt){
			GameObject _objectGrid = Instantiate(Resources.Load("Prefabs/ReciveTargetItemWindowGUI/ReciveTargetCharGridItemx5", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;					
			Transform _iconTransform = _objectGrid.transform;						
			_iconTransform.parent = _gridTransform;
			_iconTransform.localScale = Vector3.one;
			_iconTransform.localPosition = Vector3.zero;					
						
			GridItemListOut _gridItemListOut = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);
			for(int i = 0; i < _gridItemListOut.GetCount(); ++i)
			{
				GameObject _gridItem = _gridItemListOut.GetItem(i);
				if(_gridItem == null)					
					continue;				
				// Entries report clicks straight to the owner window, not to this grid.
				_gridItem.SendMessage("SetEventTrigger", _ownerWindow);		
				_itemList.Add(_gridItem);						
			}
		}
	}

	void OnDisable(){
		_itemCharList = null;
	}
	
	void SetCharList(System.Collections.Generic.List<SelectItemBoxDataBasic> _list){
		_itemCharList = _list;
		
		// minIndex is minus the row count less one. For example, 11 characters give (11+4)/5-1 =
		// 2, so rows run from 0 to -2.
		int _count = (_itemCharList.Count + (_itemInMaxItem-1)) / (_itemInMaxItem) - 1;
		
		_uiWrapContent.minIndex = -_count;
		_uiWrapContent.maxIndex = 0;	
		
		StartPosition(0);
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
		if(gameObject.activeInHierarchy == false){
			return;
		}
		if(_itemCharList == null){
			return;
		}
		_objectGrid.SetActive(true);
		int _listSize = _itemCharList.Count;
		// Row r starts at entry |r|*5, and entries past the list end are hidden. With 11
		// characters, row -2 shows one entry and hides four.
		int _listIndexCnt = Mathf.Abs(_realIndex) * _itemInMaxItem;		
		GridItemListOut _gridItemListOut = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);
		for(int gridCnt = 0; gridCnt < _gridItemListOut.GetCount(); ++gridCnt)
		{
			GameObject _gridItem = _gridItemListOut.GetItem(gridCnt);
			if(_gridItem == null)					
				continue;			
			_gridItem.SetActive(true);			
			if(_listIndexCnt < _listSize){ 					
				_gridItem.SendMessage("SetReciveTargetChar", _itemCharList[_listIndexCnt]);
			}else{
				_gridItem.SetActive(false);
			}
			++_listIndexCnt;
		}
	}
}
