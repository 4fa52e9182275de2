/*
 * Scrolling grid of enchant materials built on UIWrapContent. Awake creates a fixed pool of row
 * objects, loads all resource codes of type 11 and sets the scroll range. The wrap content then
 * calls OnInitializeItem to fill each row with up to _itemInMaxItem codes. Selecting a material
 * stores its code, redraws the rows so the highlight moves, and forwards the choice to the owner
 * window. OnEnable selects the first code and scrolls back to the top.
 */
using UnityEngine;

public class EquipmentEnchantResourceInventory : MonoBehaviour {
	public GameObject _objectPanel;
	public GameObject _ownerWindow;
	public int _maxGridItem = 5;
	public int _itemInMaxItem = 6;
	private UIWrapContent _uiWrapContent;
	private System.Collections.Generic.List<int> _resourceItemCodeList = new System.Collections.Generic.List<int>();	
	private int _selectItemCode = -1;

	void Awake(){
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();	
		_uiWrapContent.onInitializeItem = OnInitializeItem;		
		Transform _pieceTran = transform;
		for(int cnt = 0; cnt < _maxGridItem; ++cnt){
			GameObject _objectGrid = Instantiate(Resources.Load("Prefabs/CharEquipmentWindow/EquipEnchantGridItem_x6", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;					
			Transform _gridTransform = _objectGrid.transform;						
			_gridTransform.parent = _pieceTran;
			_gridTransform.localScale = Vector3.one;
			_gridTransform.localPosition = Vector3.zero;								
			_objectGrid.SendMessage("SetEventTrigger", gameObject);		
			_objectGrid.SetActive(false);
		}
		ResourcesData.GetResourceCodeListByResourcesType(11, ref _resourceItemCodeList);					
		_uiWrapContent.maxIndex = 0;
		// Rows run from 0 down to a negative minIndex. For example, 13 codes at 6 per row give
		// -(13+5)/6+1 = -2, which is three rows.
		_uiWrapContent.minIndex = -(_resourceItemCodeList.Count + (_itemInMaxItem-1)) / (_itemInMaxItem)+1;		
	}
	
	void OnEnable(){
		if(_resourceItemCodeList.Count > 0){
			OnGridItemSelect(ResourcesData.GetResourcesBasicByCode(_resourceItemCodeList[0]));
		}else{
			_selectItemCode = 0;
		}
		StartPosition(0);
	}	
	
	void StartPosition(int _position){
		gameObject.SendMessage("ResetChildPositions");
		if(_objectPanel)
    	{
    		_objectPanel.SendMessage("Init");
    		_objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));		
    	}
	}
	
	void UpdateGridItem(){
		_uiWrapContent.UpdateAllItem();
	}
		
	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex){
		if(gameObject.activeInHierarchy == false){
			return;
		}
		// Row r holds codes from |r|*6 up to six entries, cut at the list end. With 13 codes, row
		// -2 begins at 12 with length 1, and a row that starts past the end is hidden.
		int _beginIndex = Mathf.Abs(_realIndex) * _itemInMaxItem;
		int _endIndex = _itemInMaxItem;
		if((_beginIndex+_endIndex) >= _resourceItemCodeList.Count){
			_endIndex = _resourceItemCodeList.Count - _beginIndex;
		}		
		if(_endIndex <= 0){
			_objectGrid.SetActive(false);			
		}else{
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SelectItemCode", _selectItemCode);					
			_objectGrid.SendMessage("SetPieceItemList", _resourceItemCodeList.GetRange(_beginIndex, _endIndex));
		}
	}	
	
	void OnGridItemSelect(ResourcesBasic _resourceBasic){
		_selectItemCode = _resourceBasic._code;		
		UpdateGridItem();
		_ownerWindow.SendMessage("OnGridItemSelect", _resourceBasic);
	}
}
