/*
 * Leader-frame tab container. It keeps the chosen sort type and direction, pushes them to the
 * filter buttons and the inventory, shows the selected frame in a resources viewer, and sends the
 * equip request when a frame's button is pressed. Selection values here are resource codes, not
 * inventory indices; both the viewer lookup and the equip check treat them as codes. When a change
 * request completes, the inventory is told to refresh the equipped state.
 */
using UnityEngine;

public class LeaderFrameContain : MonoBehaviour 
{
	public GameObject		_objectMsgBox;
	public GameObject 		_objectTutorialButton;

	public GameObject		_objectInventory;
	public GameObject[]		_objectFilterButtonList;

	uint 				_managerSelectIndex 	= 0;
	int					_currentSortType 		= 0;
	bool 				_descending 			= true;
	GameObject 			_objectResourcesViewer 	= null;
	public Vector3		_viewerPos = new Vector3(-323, 0, 0);
	//---------------------------------------------------------------------------
	void Awake()
	{	
		Transform _parentTrans = gameObject.transform;
		// Same viewer setup as the item tab: created once, placed while active, then hidden.
		_objectResourcesViewer = GameUtil.GetPrefabs("Prefabs/ViewerGUI/ResourcesViewer", _parentTrans);
		_objectResourcesViewer.SetActive(true);

		Transform _trans = _objectResourcesViewer.transform;
		_trans.localPosition = _viewerPos;
		_objectResourcesViewer.SetActive(false);
	}
	void OnDisable()
	{
		if(LoadingManager.IsNotChangeLevel() == true)
			return;

		_objectResourcesViewer.SetActive(false);
	}
	void SelectWindow()
	{
		_objectInventory.SetActive(true);
		// Reuses the click path. By the rule below, repeating the current type flips _descending
		// each time the window is selected.
		OnClickSortTypeButton(_currentSortType);
	}
	void UnSelectWindow()
	{
		_objectInventory.SetActive(false);
	}

	void OnClickSortTypeButton( int _type)
	{
		// Example: with type 2 selected, clicking 2 again toggles the direction, while clicking 3
		// selects type 3 in descending order.
		if(_currentSortType == _type)
		{
			_descending = !_descending;
		}
		else
		{
			_currentSortType = _type;
			_descending = true;
		}
		
		int _count = _objectFilterButtonList.Length;
		for(int i=0; i<_count; ++i)
		{
			_objectFilterButtonList[i].SetActive(true);
			// Selection must be set before direction, because each button compares its index with
			// the selection that SetSelectSortButton stores.
			_objectFilterButtonList[i].SendMessage( "SetSelectSortButton", _currentSortType);
			_objectFilterButtonList[i].SendMessage( "SetSortDecending", _descending);
		}
		_objectInventory.SendMessage("SetSortType", _currentSortType);
	}
	void OnSelectIndex(uint _selectIndex)
	{
		_managerSelectIndex = _selectIndex;
		if(_managerSelectIndex == 0)
		{
			_objectResourcesViewer.SetActive(false);
			return;
		}
		
		// The code is looked up in the inventory first. An unowned frame falls back to its
		// resource data, so it can still be previewed.
		ItemInvenBasic _itemInvenBasic = ItemInvenManager.GetItemInvenByCode((int)_selectIndex);
		if(_itemInvenBasic != null)
		{
			ResourcesBasic _resourceBasic = ResourcesData.GetResourcesBasicByCode(_itemInvenBasic.GetCode());
			_objectResourcesViewer.SetActive(true);
			_objectResourcesViewer.SendMessage("SetResourcesBasic", _resourceBasic);
		}
		else
		{
			ResourcesBasic _resourceBasic = ResourcesData.GetResourcesBasicByCode((int)_selectIndex);
			_objectResourcesViewer.SetActive(true);
			_objectResourcesViewer.SendMessage("SetResourcesBasic", _resourceBasic);
		}
	}

	void OnClickLeaderFrameButton(uint _selectIndex)
	{
		OnSelectIndex(_selectIndex);
		// Only owned frames send a change request; an unowned frame stops after the preview.
		ItemInvenBasic _itemInvenBasic = ItemInvenManager.GetItemInvenByCode((int)_selectIndex);
	
		if(_itemInvenBasic != null)
		{
			if(_itemInvenBasic.GetCode() == UserDataManager.UserData.GetLeaderFrame())
			{
				_selectIndex = 0;
			}
		}
		else
		{
			return;
		}
		// The request carries the inventory index, not the code, and reports completion to
		// OnCompleteRequest.
		WebServerModule.instance.Request(new LeaderFrameChangeRequest(_itemInvenBasic.GetIndex(), gameObject,new WebRequestBasic.RequestCompleteDelegate(OnCompleteRequest)));
	}
	
	void RequestErr(int _resultType)
	{
		// Only this result type shows a message box; any other is ignored here.
		if (_resultType == (int)ResultType.RS_USED_NCCOUPON)
		{
			_objectMsgBox.SetActive(true);
			
			MessageBoxData msgData1 = new MessageBoxData(LocalTextData.GetLocalText(1527), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1");
			_objectMsgBox.SendMessage("SetMessageBox", msgData1);
		}
	}
	
	void OnCompleteRequest()
	{
		_objectInventory.SendMessage("FrameEquipedUpdate");
	}
}
