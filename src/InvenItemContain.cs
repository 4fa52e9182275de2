/*
 * Inventory tab container that owns a resources viewer panel and shows the selected item's details
 * in it. SelectWindow and UnSelectWindow toggle the inventory object. SelectIndex, sent by the
 * grid inventory, updates the viewer from an inventory index.
 */
using UnityEngine;

public class InvenItemContain : MonoBehaviour 
{
	public GameObject	_objectMsgBox;
	public GameObject	_objectTutorialButton;
	public GameObject	_objectInventory;
	public Vector3		_viewerPos = new Vector3(-323, 0, 0);

	uint 				_managerSelectIndex 	= 0;
	GameObject 			_objectResourcesViewer 	= null;
	ItemInvenBasic		_itemBasic 				= null;
	//---------------------------------------------------------------------------
	void Awake()
	{	
		Transform _parentTrans = gameObject.transform;
		// The viewer is created as a child once, activated just long enough to be placed at
		// _viewerPos, then hidden until a selection.
		_objectResourcesViewer = GameUtil.GetPrefabs("Prefabs/ViewerGUI/ResourcesViewer", _parentTrans);
		_objectResourcesViewer.SetActive(true);

		Transform _trans = _objectResourcesViewer.transform;
		_trans.localPosition = _viewerPos;
		_objectResourcesViewer.SetActive(false);
	}
	void OnDisable()
	{
		// When IsNotChangeLevel reports true, the viewer keeps its current state.
		if(LoadingManager.IsNotChangeLevel() == true)
			return;

		_objectResourcesViewer.SetActive(false);
	}
	void SelectWindow()
	{
		_objectInventory.SetActive(true);
	}
	void UnSelectWindow()
	{
		_objectInventory.SetActive(false);
	}

	void SelectIndex(uint _selectIndex)
	{
		_managerSelectIndex = _selectIndex;
		// Index 0 means nothing is selected.
		if(_managerSelectIndex == 0)
		{
			_objectResourcesViewer.SetActive(false);
			return;
		}

		_itemBasic = ItemInvenManager.GetItemInvenByIndex(_managerSelectIndex);
		// If either lookup fails, the viewer is left as it was.
		if(_itemBasic != null)
		{
			ResourcesBasic _resourceBasic = ResourcesData.GetResourcesBasicByCode(_itemBasic.GetCode());
			if(_resourceBasic != null)
			{
				_objectResourcesViewer.SetActive(true);
				_objectResourcesViewer.SendMessage( "SetResourcesBasic", _resourceBasic);
				_objectResourcesViewer.SendMessage( "SetItemCount", _itemBasic.GetCount());
			}
		}
	}
}
