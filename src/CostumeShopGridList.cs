/*
 * Fills an NGUI UIWrapContent grid with costume cells, four per row, and tracks which costume is
 * selected. SetCostumeGridList or OnClickSort supplies a list. The list resets scrolling, selects
 * the first costume and redraws. OnInitializeItem is called back for each visible row and
 * configures its cells through SendMessage. Selecting a costume, from a cell click or from the
 * viewer, shows it in the viewer object and redraws all rows so that selection overlays update.
 * The owner sets the character and window type beforehand through SetCharinvenIndex and
 * SetCostumeShopWindowOpenType.
 */
using System.Collections.Generic;
using UnityEngine;

public class CostumeShopGridList : MonoBehaviour {

	public GameObject _objectPanel;
	public GameObject _objectCostumeWindow;
	public GameObject _objectCostumeViewer;
	public GameObject _objectArraySort;
	public GameObject _objectInvenSort;

	/// <summary>
	/// Number of row prefabs created in Awake. UIWrapContent recycles these rows while scrolling.
	/// </summary>
	int _maxGridItem = 4;
	/// <summary>
	/// Cells per row. OnInitializeItem multiplies the row index by this to get the first costume
	/// index in the row.
	/// </summary>
	int _itemInMaxItem = 4;

	UIWrapContent _uiWrapContent;

	List<CostumeBasic> _costumeBaiscList;
	CharInvenBasic _charInvenBasic;
	int _selectCostumeCode;

	CostumeWindowOpenType _windowOpenType;

	List<EventDataBasic> _costumeEventList = new List<EventDataBasic>();

	bool _arraySort = true;

	#region 

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		// Rows are filled through this callback instead of being built up front, so only the
		// instantiated rows ever hold cells.
		_uiWrapContent.onInitializeItem = new UIWrapContent.OnInitializeItem(OnInitializeItem);

		Transform parent = gameObject.transform;

		for( int i = 0; i < _maxGridItem; i++)
		{
			// Each row is a prefab holding several cells. Local position and scale are reset after
			// parenting so that UIWrapContent can lay the rows out.
			GameObject obj = Instantiate( Resources.Load("Prefabs/CostumeInven/CostumeShopGridItem_x4", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			Transform objTransform = obj.transform;
			objTransform.parent = parent;
			objTransform.localScale = Vector3.one;
			objTransform.localPosition = Vector3.zero;
		}

		// The event list is built only here, once per component lifetime, and is shared with every
		// cell.
		CreateCostumeEventCodeList();
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable()
	{
		// Clears the selection, character and sort mode, so the next time the list opens it starts
		// in sales-list sort with nothing chosen.
		_selectCostumeCode = 0;
		_charInvenBasic = null;
		_arraySort = true;
	}

	/// <summary>
	/// Sets the costume shop window open type.
	/// </summary>
	/// <param name="_type">Type.</param>
	void SetCostumeShopWindowOpenType(CostumeWindowOpenType _type)
	{
		_windowOpenType = _type;
	}

	/// <summary>
	/// Sets the charinvenindex.
	/// </summary>
	/// <param name="_invenIndex">Inven index.</param>
	void SetCharinvenIndex( uint _invenIndex)
	{
		_charInvenBasic = CharInvenManager.GetCharInvenByIndex(_invenIndex);

		if( _charInvenBasic == null)
		{
			// When the index matches no character, a fresh CharInvenBasic is stored in place of
			// null, which the cells then receive.
			_charInvenBasic = new CharInvenBasic();
		}
	}

	/// <summary>
	/// Creates the costume event code list.
	/// </summary>
	void CreateCostumeEventCodeList()
	{
		// Keeps costume release events that have not ended, storing each one's EventDataBasic.
		// Cells pass this list to CostumeData.CostumeEventState to get their countdown seconds.
		_costumeEventList.Clear();
		List<EventDateData> list = EventDateManager.GetEventListByType((int)EVENT_CATEGORY.EC_SHARE, (int)EVENT_TYPE.ET_COSTUME_RELEASE);
		for(int i = 0, max = list.Count; i < max; i++)
		{	
			if(list[i].IsEndEvent())
			{
				continue;
			}

			_costumeEventList.Add(EventData.GetEventDataBasicByCode((int)list[i].GetCode()));
		}
	}
	
	/// <summary>
	/// Sets the costume grid list.
	/// </summary>
	/// <param name="_list">List.</param>
	void SetCostumeGridList( List<CostumeBasic> _list)
	{
		_objectCostumeViewer.SetActive(false);

		_selectCostumeCode = 0;

		_costumeBaiscList = _list;
			
		// Works out how many rows below row 0 are needed. With 9 costumes, (9+1+3)/4-1 = 2, so
		// rows run from index -2 to 0. With 0 costumes, max is 0, and the Mathf.Max below still
		// allows one row below row 0.
		int max = (_costumeBaiscList.Count + 1 + (_itemInMaxItem - 1)) / (_itemInMaxItem) - 1;

		_uiWrapContent.minIndex = -Mathf.Max(1, max);
		_uiWrapContent.maxIndex = 0;	
			
		// Scrolls back to the top whenever a new list is set.
		StartPosition(GameUtil.ParseInt(0));
		SetArraySortButton();

		// Selecting the first costume already redraws every row through OnSelectItem. An empty
		// list only needs a redraw, which hides all cells.
		if( _costumeBaiscList.Count != 0)
		{
			OnSelectItem(_costumeBaiscList[0]);
		}
		else
		{
			_uiWrapContent.UpdateAllItem();
		}
	}

	/// <summary>
	/// Starts the position.
	/// </summary>
	/// <param name="_position">Position.</param>
	void StartPosition(int _position)
	{
		gameObject.SendMessage("ResetChildPositions");
		
		if( _objectPanel)
		{
			_objectPanel.SendMessage("Init");
			// The panel offset is the row position times the wrap item size, so position 0 means
			// no offset.
			_objectPanel.SendMessage("SetMovePanel", (float)_position * _uiWrapContent.itemSize);			
		}
	}

	#endregion

	#region button event func

	/// <summary>
	/// Raises the click event.
	/// </summary>
	/// <param name="_type">Type.</param>
	void OnClickSort( int _type)
	{

		// Type 0 shows the shop's sales list. Any other value shows owned costumes.
		if( _type == 0)
		{
			_arraySort = true;
			SetCostumeGridList(CostumeData.GetCostumeBasicListSalesList());
		}
		else
		{
			_arraySort = false;

			List<CostumeBasic> list = new List<CostumeBasic>();			
			List<CostumeInvenBasic> invenBasicList = CostumeInvenManager.GetCostumeInvenList();

			for( int i = 0, max = invenBasicList.Count; i < max; i++)
			{
				if( invenBasicList[i] == null)
				{
					continue;
				}

				if( invenBasicList[i].GetCostumeBasic() == null)
				{
					continue;
				}

				if( invenBasicList[i].GetCostumeBasic().GetCharDesignBasic() == null)
				{
					continue;
				}

				// An owned costume can appear more than once in the inventory list, so codes
				// already added are skipped.
				if( list.Find(r=>r._costumeCode == invenBasicList[i].GetCostumeCode()) != null)
				{
					continue;
				}

				list.Add(invenBasicList[i].GetCostumeBasic());
			}

			// With no owned costumes the list is left unchanged, a message box is shown if the
			// manager exists, and SetButton is sent with 0 to the window object.
			if( list.Count == 0)
			{
				if( (bool)FindObjectManager.instance == true)
				{
					FindObjectManager.instance.SetMessageBox(
						new MessageBoxData(
							LocalTextData.GetLocalText(64030),
							null,
							MsgBoxType.MSG_SHADOW_OK,
							0,
							MsgCommandType.MCT_NONE,
							string.Empty,
							string.Empty,
							"GUI1*textbar_char1"
						)
					);
				}
				_objectCostumeWindow.SendMessage("SetButton",GameUtil.ParseInt(0));
			}
			else
			{
				SetCostumeGridList(list);
			}
		}
	}

    /// <summary>
    /// Raises the select item event.
    /// </summary>
    /// <param name="_basic">Basic.</param>
    void OnSelectItem( CostumeBasic _basic)
	{
		// The selection is stored before UpdateAllItem so that every cell's SelectCostume sees the
		// new code.
		_objectCostumeViewer.SetActive(true);
		_objectCostumeViewer.SendMessage("SetCharaterViewer", _basic);

		_selectCostumeCode = _basic._costumeCode;

		_uiWrapContent.UpdateAllItem();
	}
	
	#endregion

	/// <summary>
	/// Raises the initialize item event.
	/// </summary>
	/// <param name="_objectGrid">Grid object.</param>
	/// <param name="_wrapIndex">Wrap index.</param>
	/// <param name="_realIndex">Real index.</param>
	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if (!gameObject.activeInHierarchy)
			return;

		if (_costumeBaiscList == null)				
			return;
    
        _objectGrid.SetActive(true);

		int count = _costumeBaiscList.Count;
        // The wrap index is negative, so its absolute value times four gives the first costume for
        // this row. For example, real index -2 starts at costume 8.
        int index = Mathf.Abs(_realIndex) * _itemInMaxItem;  
		GridItemListOut list = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);

		for (int i = 0; i < list.GetCount(); i++)
		{
			GameObject item = list.GetItem(i);
			if (item == null)
				continue;

			item.SetActive(true);			

            if (index < count)
            {
				// SetEventList must come before SetCharCostumeIcon, because that call starts the
				// countdown from the event list, and SelectCostume must come last, because it
				// reads the costume and owned flag that are set earlier.
				item.SendMessage("SetTriggerObject", gameObject);				
				item.SendMessage("SetEventList",_costumeEventList);
				item.SendMessage("SetCharCostumeIcon", _costumeBaiscList[index]);			
				item.SendMessage("NomalAndGrwothIconKeepBackGround", _charInvenBasic);
				item.SendMessage("SetCostumeShopWindowOpenType",_windowOpenType);
				item.SendMessage("SelectCostume", _selectCostumeCode);
			}
			else
			{
				// Cells past the end of the list are hidden. This is how the last row shows fewer
				// than four costumes.
				item.SetActive(false);				
			}

			index ++;
		}
	}


	void SetArraySortButton()
	{
		// Only when both sort buttons are shown, the button for the current mode has its collider
		// disabled and the other is enabled.
		if( _objectArraySort.activeSelf && _objectInvenSort.activeSelf)
		{
			_objectArraySort.SendMessage("SetColliderEnable",!_arraySort);
			_objectInvenSort.SendMessage("SetColliderEnable",_arraySort);
		}
	}
}
