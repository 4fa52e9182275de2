/*
 * Shows a scrolling grid of equipment that can be chosen as growth targets, and lets the player
 * toggle up to ten of them. Initialize takes the caller's selection list, copies it into a working
 * list and builds the grid. SetStuffList must hand over the grow requests before that, because the
 * filter pass reads them, and SetSortType supplies the sort settings that pass uses. UIWrapContent
 * recycles the rows and calls OnInitializeItem to fill four cells per row from the filtered list.
 * Selection changes go through OnSelectTrigger and touch only the working list until
 * UpdateTargetList writes it back and notifies _objectContain.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipGrowthupSelectItemList : MonoBehaviour 
{
	public GameObject			_objectPanel;
	public GameObject			_objectContain;
	public GameObject			_objectSelectCount;

    private UIWrapContent		_uiWrapContent = null;

    /// <summary>
    /// Working copy of the selection that OnSelectTrigger edits; the caller's list changes only
    /// when UpdateTargetList copies this back.
    /// </summary>
    private List<uint>                  _uiSelectedItemList = new List<uint>();
	private List<EquipInvenBasic>       _equipInvenList = new List<EquipInvenBasic>();
	private List<EquipInvenBasic>       _itemSortList = new List<EquipInvenBasic>();
    private EquipSortInfoData           _sortInfoData = null;
    /// <summary>
    /// The caller's own list from Initialize, kept by reference so UpdateTargetList can refill it
    /// in place.
    /// </summary>
    private List<uint>                  _selectedItemList = null;

    /// <summary>
    /// Grow requests from SetStuffList; equipment already used as stuff by a request that has a
    /// target is left out of the grid.
    /// </summary>
    private List<EquipGrowRequestData>  _growDataList = null;

    /// <summary>
    /// Cell slots the grid shows, empty padding included; zero means the next SetSortList
    /// recomputes it.
    /// </summary>
    private int					        _maxSortItem = 0;
	/// <summary>
	/// _maxGridItem is the number of pooled row objects, _itemInMaxItem the number of cells per
	/// row.
	/// </summary>
	private int					        _maxGridItem = 4;
	private int					        _itemInMaxItem = 4;
    private const int			        MAX_SELECT_COUNT = 10;

	void Awake()
	{
		// UIWrapContent must sit on this object; it calls OnInitializeItem whenever a pooled row
		// is bound to a list row.
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform		transformSelf = gameObject.transform;
		// The pooled rows start as inactive children; OnInitializeItem activates them as rows are
		// bound.
		for( int i = 0; i < _maxGridItem; ++i )
		{
			GameObject		objectGrowthupGridItem = (GameObject)Instantiate( Resources.Load("Prefabs/CharEquipmentWindow/EquipGrowthupGridItem_x4", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity );
			Transform		transformGrowthupGridItem = objectGrowthupGridItem.transform;
			transformGrowthupGridItem.parent = transformSelf;
			transformGrowthupGridItem.localScale = Vector3.one;
			transformGrowthupGridItem.localPosition = Vector3.zero;
			objectGrowthupGridItem.SetActive( false );
		}
	}

	void SetSortType( EquipSortInfoData _data )
	{
		_sortInfoData = _data;
	}

    void Initialize(List<uint> _targetList)
	{
        // Resetting to zero makes the next SetSortList recompute the grid size for this new
        // selection.
        _maxSortItem                    = 0;
        _selectedItemList               = _targetList;

        _uiSelectedItemList.Clear();

        // Copying keeps edits local until UpdateTargetList commits them.
        for (int i = 0, count = _selectedItemList.Count; i < count; ++i)
            _uiSelectedItemList.Add(_selectedItemList[i]);

        _itemSortList.Clear();

		// Before Awake has run the grid is not built, but the list data is still reset.
		if( _uiWrapContent != null )
			SetList();
	}

    void SetStuffList(List<EquipGrowRequestData> _growDataList)
	{
        this._growDataList = _growDataList;
	}

	void SetList()
	{
		gameObject.SendMessage( "ResetChildPositions" );

		if( _objectPanel )
			_objectPanel.SendMessage( "Init" );
		UpdateGridItem();
		SetSelectCountText();
	}

	/// <summary>
	/// _realIndex runs from 0 down to minIndex, so its absolute value is the row number.
	/// </summary>
	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex , int _realIndex)
	{
		if (!gameObject.activeInHierarchy)
			return;

		_objectGrid.SetActive( true );

		// First cell slot of this row: real index -2 gives slot 8, and the row covers slots 8 to
		// 11.
		int invenIndex = Mathf.Abs(_realIndex) * _itemInMaxItem;
        GridItemListOut gridItemList = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);

        // A row that starts past the padded slot count is hidden.
        if (invenIndex >= _maxSortItem)
        {
            _objectGrid.SetActive(false);
            return;
        }

        for (int i = 0; i < gridItemList.GetCount(); ++i)
		{
            GameObject objectItem = gridItemList.GetItem(i);

            if (objectItem == null)
				continue;

            uint invenIndexTest = 0;
            objectItem.SetActive(true);
			
			// Slots beyond the filtered list but within _maxSortItem become empty placeholder
			// cells.
			if( invenIndex < _itemSortList.Count )
			{
                invenIndexTest = _itemSortList[invenIndex].GetIndex();

                // Each cell gets its selected state, this list as its event target and the
                // equipment's unique index.
                objectItem.SendMessage("SetSelect", IsSelectIndex(_itemSortList[invenIndex].GetIndex()));
                objectItem.SendMessage("SetEventTrigger", gameObject);
                objectItem.SendMessage("SetInvenIndex", invenIndexTest);
            }
			else
			{
                objectItem.SendMessage("SetEmpty");
            }

            ++invenIndex;
        }
    }
	
	/// <summary>
	/// Rebuilds the filtered list from the inventory sorted by _sortInfoData.
	/// </summary>
	void SetSortList()
	{
		_itemSortList.Clear();
		_equipInvenList = EquipInvenManager.EquipItemListSortByType(_sortInfoData, null);

		for( int i = 0, count = _equipInvenList.Count; i < count; i++ )
		{
			EquipInvenBasic _equipInvenBasic = _equipInvenList[i];

			// Skipped: null entries, a zero sort score, missing basic data, equipment with no rune
			// growth code, and anything already used as stuff by a grow request.
			if( _equipInvenBasic == null )					continue;
			if( _equipInvenBasic.GetSortTotalScore() == 0 )	continue;

			EquipmentBasic _equipBasic = _equipInvenBasic.GetBasic();

			if( _equipBasic == null )							continue;
			if( _equipBasic._mainBasic._runeGrowthupCode == 0 )	continue;
			if (IsStuffIndex(_equipInvenBasic.GetIndex()))		continue;

			_itemSortList.Add( _equipInvenList[i] );
		}
		// The slot count is computed once per Initialize, so later refreshes keep the same row
		// count. It is the filtered count capped by the inventory size, but never less than a full
		// page of 4 rows by 4 cells: 7 items with a cap of 100 give max(7, 16) = 16 slots.
		if( _maxSortItem == 0 )
			_maxSortItem = Mathf.Max( Mathf.Min( UserDataManager.UserData.GetMaxEquipInventory(), _itemSortList.Count ), _maxGridItem*_itemInMaxItem );
	}

	/// <summary>
	/// Returns true when the equipment is not in the working selection.
	/// </summary>
	bool IsContainItem( EquipInvenBasic _invenBasic )
	{
		if( IsSelectIndex( _invenBasic.GetIndex() ) )							
			return false;
		return true;
	}

	/// <summary>
	/// Linear search of the working selection by unique index.
	/// </summary>
	bool IsSelectIndex( uint _uniqueIndex )
	{
        for (int i = 0; i < _uiSelectedItemList.Count; ++i)
        {
            if (_uiSelectedItemList[i] == _uniqueIndex)
                return true;
        }

		return false;
	}

    /// <summary>
    /// Requests with TargetIndex 0 are skipped, so only the stuff lists of requests that have a
    /// target count.
    /// </summary>
    bool IsStuffIndex(uint _uniqueIndex)
    {
        for( int i = 0, count = _growDataList.Count; i < count; ++i )
        {
            if( _growDataList[i].TargetIndex == 0 )
				continue;
            if( _growDataList[i]._stuffList.Contains( _uniqueIndex ) )
                return true;
        }
        return false;
    }

	void UpdateGridItem()
	{
		SetSortList();

		// Rows needed for _maxSortItem slots, rounded up, minus one because rows run from 0 to
		// -itemCount: 16 slots give 4 rows and minIndex -3, while 18 slots give 5 rows and
		// minIndex -4.
		int		itemCount = (_maxSortItem + (_itemInMaxItem-1))/ _itemInMaxItem - 1;
		_uiWrapContent.minIndex = -itemCount;
		_uiWrapContent.maxIndex = 0;

		_uiWrapContent.UpdateAllItem();
	}

	/// <summary>
	/// Toggles one unique index in the working selection, then redraws the cells and the count
	/// label.
	/// </summary>
	void OnSelectTrigger(uint _uniqueIndex)
	{
        if (_uiSelectedItemList.Contains(_uniqueIndex))
        {
            // The last selected item cannot be removed; a message box is shown instead and nothing
            // is redrawn.
            if (_uiSelectedItemList.Count > 1)
            {
                _uiSelectedItemList.Remove(_uniqueIndex);
            }
            else
            {
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6794),
                        null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                return;
            }
        }
        else
        {
            // Adding is refused with a message once MAX_SELECT_COUNT items are selected.
            if (_uiSelectedItemList.Count >= MAX_SELECT_COUNT)
            {
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6795),
                        null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                return;
            }

            _uiSelectedItemList.Add(_uniqueIndex);
        }

        _uiWrapContent.UpdateAllItem();
        SetSelectCountText();
    }

	/// <summary>
	/// Label text is the local title followed by the selection count, such as title (3/10).
	/// </summary>
	void SetSelectCountText()
	{
        _objectSelectCount.SendMessage("SetText", string.Format("{0} ({1}/{2})", LocalTextData.GetLocalText(6788), _uiSelectedItemList.Count, MAX_SELECT_COUNT));
    }

	/// <summary>
	/// Commits the working selection into the caller's list in place, so whoever holds that list
	/// sees the new targets, then tells _objectContain to refresh.
	/// </summary>
	void UpdateTargetList()
	{
        // Without a prior Initialize there is nothing to write back, but _objectContain is still
        // notified.
        if (_selectedItemList != null)
        {
            _selectedItemList.Clear();

            for (int i = 0, count = _uiSelectedItemList.Count; i < count; ++i)
                _selectedItemList.Add(_uiSelectedItemList[i]);
        }

		_objectContain.SendMessage("UpdateTargetList");

	}
}
