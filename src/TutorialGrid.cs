/*
 * Shows a tutorial group's entries in nine recycled list items stacked 50 units apart. On enable
 * it reads the group index from the owner's TutorialManagerModal, loads that group and resets
 * scrolling through messages to sibling components. Scrolling repositions the items from the new
 * offset and refills them. Each filled item gets a one-based index, which SelectTutorial turns
 * back into a list position.
 */
using UnityEngine;
using System.Collections;

public class TutorialGrid : MonoBehaviour
{
	#region [Property]
	public GameObject 									_objectPanel;
	public GameObject 									_ownerWindow;
	#endregion

	#region [Variable]
	private TutorialGroupBasicList						_groupBasicList;

	private int 										_scrollCurrent				= 0;
	private int 										_groupIndex					= 0;
	private ArrayList 									_itemList 					= new ArrayList();
	private int 										_maxGridItem 				= 9;
	private float 										_gridItemHeight 			= -50.0f;
	#endregion

	#region [MonoBehaviour]
	private void Awake () 
	{
		Transform _transform							= gameObject.transform;
		
		for (int i = 0; i < _maxGridItem; ++i)
		{
			GameObject _go								= (GameObject)GameObject.Instantiate((GameObject)Resources.Load("Prefabs/TutorialLinkButton/TutorialGridListItem", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			Transform _goTransform						= _go.transform;
			
			_goTransform.parent							= _transform;
			_goTransform.localScale						= Vector3.one;
			_goTransform.localPosition					= new Vector3(0.0f, i * _gridItemHeight, 0.0f);
			
			// Each item receives this grid object so that its events come back here.
			_go.SendMessage("SetEventTrigger",gameObject);
			
			_itemList.Add(_go);
		}
		
		gameObject.SendMessage("SetGridMax", _maxGridItem);
	}
	#endregion

	#region [Private Method]
	private void OnEnable ()
	{
		_groupIndex						= _ownerWindow.GetComponent<TutorialManagerModal>().GetGroupIndex();
		
		_objectPanel.SendMessage("Init");
		SortList();
		
		_scrollCurrent					= 0;
		gameObject.SendMessage("UpdateScroll", _scrollCurrent);	
	}
	
	private void UpdateCurrentScroll(int _scrollNew)
	{
		_scrollCurrent					= _scrollNew;

		foreach(GameObject _gameObject in _itemList) 
		{
			// Items are placed downward from the scroll offset; with offset 2 the first item sits
			// at y -100 and the next at -150.
			_gameObject.transform.localPosition = new Vector3(0.0f, _scrollNew++ * _gridItemHeight, 0.0f);
		}
		UpdateGridItem();
	}
	
	private void SortList()
	{
		_groupBasicList = TutorialData.GetTutorialGroupBasicListByGroupIndex(_groupIndex);
		
		// The scroll maximum never drops below nine, even for a group with fewer entries.
		gameObject.SendMessage("SetMaxScroll", Mathf.Max(_maxGridItem, _groupBasicList._groupList.Count));
	}

	private void UpdateGridItem()
	{
		int _i											= _scrollCurrent;
		int _receiveMax									= _groupBasicList._groupList.Count;

		foreach(GameObject _gameObject in _itemList) 
		{
			_gameObject.SetActive(true);

			if(_i < _receiveMax == true)
			{
				_gameObject.SendMessage("CreateInvenBasic", _groupBasicList._groupList[_i++]);
				// _i is sent after the increment, so the item showing list entry 0 gets index 1.
				_gameObject.SendMessage("SetGroupIndex", _i);
			}
			else
				_gameObject.SendMessage("NoneInvenBasic");
		}
	}

	private void SelectTutorial(int _groupIndex)
	{
		// Subtracting one turns the item's one-based index back into a list position.
		_ownerWindow.SendMessage("SelectSetUpTutorial", _groupBasicList._groupList[_groupIndex - 1]._tutorialIndex);
	}
	#endregion

}
