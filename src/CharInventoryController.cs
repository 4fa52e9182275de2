/*
 * Switches a character inventory between a simple and a detail view, each with its own button,
 * panel and item list. SetViewType stores the chosen view in UserDataManager and points the
 * _objectCurrent fields at that view's objects. The other methods forward their data to the
 * current item list by SendMessage. ViewChange passes the management type, the stored sale
 * selection and the saved sort settings to the newly shown list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharInventoryController : MonoBehaviour
{
	public GameObject _objectSimpleViewButton;
	public GameObject _objectDetailViewButton;
	
	public GameObject _objectSimpleViewPanel;
	public GameObject _objectDetailViewPanel;
	
	public GameObject _objectSimpleViewitemList;
	public GameObject _objectDetailViewitemList;

    private int _currentManagementType;
    private GameObject _objectCurrentViewPanel;
	private GameObject _objectCurrentViewButton;
	private GameObject _objectCurrentViewItemList;

	/// <summary>
	/// -1 matches no view type, so the first ViewChange after enabling or OnDisable always runs.
	/// </summary>
	private int _invenViewType = -1;

	private List<uint> _selectIndexList;

	public void OnClickSimpleView()
	{
		ViewChange( (int)eIventoryType.SIMPLE_TYPE );
	}

	public void OnClickDetailView()
	{
		ViewChange( (int)eIventoryType.DETAIL_TYPE );
	}
	
	private void ViewChange( int _viewType )
	{
        // Picking the view already shown returns early, so the list is not rebuilt.
        if(_invenViewType == _viewType)
        {
            return;
        }

        SetViewType( _viewType );
        _objectCurrentViewItemList.SendMessage( "SetViewChange" , _currentManagementType );

        if (_currentManagementType == (int)eInvenManagementType.INVEN_MANAGEMENT_SALE)
        {
            //팔기 타입이면 선택창 초기화
            if (_selectIndexList != null)
            {
                _objectCurrentViewItemList.SendMessage("SetSelectIndexList", _selectIndexList);
            }
        }

        // Sort type and direction come from the values saved in UserDataManager.
        SetSortType(new SortInfoData(UserDataManager.CharInventorySortType, UserDataManager.CharInventorySortDescending , false , 5 ));
        UpdateGridItem();
	}

	/// <summary>
	/// These resets make the next opening start with no view chosen and no sale selection.
	/// </summary>
	private void OnDisable()
	{
		_invenViewType = -1;
		_selectIndexList = null;

		if( _objectCurrentViewPanel != null)
        {
            _objectCurrentViewPanel.SetActive(false);
        }
    }

	private void SetViewType( int _viewType )
	{
		if( _objectCurrentViewButton != null )
		{
			_objectCurrentViewButton.SendMessage( "SetWidgetColor" , false );
		}

		if( _objectCurrentViewPanel != null )
		{
			_objectCurrentViewPanel.SetActive( false );
		}

        UserDataManager.CharInventoryViewType = _viewType;
        _invenViewType = UserDataManager.CharInventoryViewType;

        // Any value other than SIMPLE_TYPE selects the detail view.
        if ( _invenViewType == (int)(eIventoryType.SIMPLE_TYPE) )
        {
            _objectCurrentViewPanel = _objectSimpleViewPanel;
            _objectCurrentViewButton = _objectSimpleViewButton;
            _objectCurrentViewItemList = _objectSimpleViewitemList;
        }
        else
        {
            _objectCurrentViewPanel = _objectDetailViewPanel;
            _objectCurrentViewButton = _objectDetailViewButton;
            _objectCurrentViewItemList = _objectDetailViewitemList;
        }

		_objectCurrentViewPanel.SetActive( true );
		_objectCurrentViewButton.SendMessage( "SetWidgetColor" , true );

        UpdateGridItem();
    }

    /// <summary>
    /// This uses _objectCurrentViewItemList, so SetViewType must have run first; the same holds for
    /// the forwarding methods below.
    /// </summary>
    private void SetInvenManagementType( int _managementType )
	{
		_currentManagementType = _managementType;
		_objectCurrentViewItemList.SendMessage( "SetInvenManagementType" , _managementType );
	}

    private void SetInvenStateType(int _charInvenStateType)
    {
        _objectCurrentViewItemList.SendMessage("SetInvenStateType", _charInvenStateType);
    }
    

    private void SetSortType( SortInfoData _data )
	{
		_objectCurrentViewItemList.SendMessage( "SetSortType" , _data );
	}

	/// <summary>
	/// The list is kept so that switching views during sale management restores the selection in
	/// the other view's list.
	/// </summary>
	private void SetSelectIndexList( List<uint> _selectIndexList )
	{
		this._selectIndexList = _selectIndexList;
		_objectCurrentViewItemList.SendMessage( "SetSelectIndexList" , _selectIndexList );
	}

	private void ChangeEquipment()
	{
		// An equipment change refreshes only the detail view; the simple view is left as is.
		if( _invenViewType == (int)eIventoryType.DETAIL_TYPE )
		{
			UpdateGridItem();
		}
	}

	private void UpdateGridItem()
	{
		if( _objectCurrentViewItemList.activeInHierarchy )
		{
			_objectCurrentViewItemList.SendMessage( "UpdateGridItem" );
		}
	}

	private void UpdateMinMaxSlot()
	{
		_objectCurrentViewItemList.SendMessage( "UpdateMinMaxSlot" );
	}
	
	private void InvenItemChangeByUpdate( bool _isSort )
    {
        _objectCurrentViewItemList.SendMessage( "InvenItemChangeByUpdate" , _isSort );
    }
    
}
