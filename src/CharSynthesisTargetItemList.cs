/*
 * Manages up to ten synthesis slots, each a CharGrowthUpRequestData, shown in a UIWrapContent that
 * recycles four row prefabs created in Awake. AddStuff puts an inventory index into the selected
 * slot. When that slot fills, selection moves to the first slot with room, and OnSelectItem can
 * discard a partly filled slot. OnRequestSynthesis checks filled slots and gold, then shows a
 * yes/no box; OnMsgOk sends the request. OnCompleteSynthesisRequest plays the result effect,
 * clears the slots and, one frame later, resets the grow inventory and this list. Other objects
 * are driven by SendMessage method names, so each receiver must define them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/////////////////////////////////////////////////////////////
// CharSynthesisTargetItemList
//
public class CharSynthesisTargetItemList : MonoBehaviour
{
	public GameObject _objectPanel;						// 상위 오브젝트 Panel
	/// <summary>
	/// Handed to every grid row through its SetItemList message.
	/// </summary>
	public GameObject _objectParent;

	public GameObject _objectSynthesisContain;			// 합성창

	public GameObject _objectMainWindow;				// 메인윈도우
	public GameObject _objectGrowInventory;				// GrowInventory

	/// <summary>
	/// Found on this object in Awake; its onInitializeItem callback is OnInitializeItem.
	/// </summary>
	private UIWrapContent _uiWrapContent;
	/// <summary>
	/// ArrayIndex of the slot that receives added stuff; 0 is the reset value.
	/// </summary>
	private uint _curSelectItemArray = 0;
	/// <summary>
	/// Set to null before each request, so OnCompleteSynthesisRequest plays an effect only for a
	/// list delivered after that request.
	/// </summary>
	private List< RandomGoodsBasic > _randomGoodsBasicList = null;

	/// <summary>
	/// _maxGridItem is the number of recycled rows; _maxItemCount is the number of slots.
	/// </summary>
	private int _maxGridItem = 4;
	private int _maxItemCount = 10;

	/// <summary>
	/// Slot list; GetGrowthDataByArray and RemoveItemProcess keep each ArrayIndex equal to its list
	/// position.
	/// </summary>
	private List< CharGrowthUpRequestData > _growthUpDataList = new List< CharGrowthUpRequestData >();

	void Awake()
	{
		_uiWrapContent = GameUtil.GetSafeComponent< UIWrapContent >( gameObject );
		_uiWrapContent.onInitializeItem = this.OnInitializeItem;		

		Transform transformParent = this.transform;
		// Rows start at zero position; ResetChildPositions lays them out later.
		for( int i = 0; i < _maxGridItem; i++ )
		{
			GameObject objectGroth = ( GameObject )GameObject.Instantiate( Resources.Load( "Prefabs/CharUpgrade/CharSynthesisTargetGridItem", typeof( GameObject ) ) as GameObject, Vector3.zero, Quaternion.identity );
			Transform itemTransform = objectGroth.transform;
			itemTransform.parent = transformParent;
			itemTransform.localScale = Vector3.one;
			itemTransform.localPosition = Vector3.zero;
			objectGroth.SetActive( true );
		}
		// The slot list is still empty here, so SetItemList returns at once.
		SetItemList();
	}

	/// <summary>
	/// Clears every slot's data but keeps the slot objects, so the list reopens empty with the
	/// first slot selected.
	/// </summary>
	void OnDisable()
	{
		for( int i = 0, iMax = _growthUpDataList.Count; i < iMax; i++ )
		{
			_growthUpDataList[ i ].ClearData( 0 );
		}
		_curSelectItemArray = 0;
	}

	/// <summary>
	/// Order of checks: at least one target, then enough gold, then the confirmation text.
	/// </summary>
	private void OnRequestSynthesis()
	{
		int iTargetCount = GetSynthesisTargetCount();
		if( iTargetCount <= 0 )
		{
			if( FindObjectManager.instance )
			{
				FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText( 42 ), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );
			}
			return;
		}

		int currencycost = GetSynthesisCurrency();
		if( currencycost > UserDataManager.UserData.GetGold() )
		{
			if( FindObjectManager.instance != null )
			{
				FindObjectManager.instance.SetShopMoveMessageBox( new ShopMoveMessageBoxData( ShopTabType.STY_GOLD, false ) );
			}
			return;
		}

		StringBuilder stringBuilder = new StringBuilder();
		if( IsSpecialStuff() )
		{
			stringBuilder.Append( LocalTextData.GetLocalText( 2263 ) ).Append( "\n" );
		}
		// With several targets the text names the first slot's first character and the count of
		// the rest; for 3 targets "@" becomes 2.
		if( iTargetCount > 1 )
		{
			CharGrowthUpRequestData growthData = GetFirstTargetGrowthData();
			if( growthData == null )
			{
				GameUtil.Log( "OnRequestUpgrade GetFirstMaxStuffGrowthData() is null" );
				return;
			}

			CharInvenBasic charInvenBasic = CharInvenManager.GetCharInvenByIndex( growthData._stuffList[ 0 ] );
			if( charInvenBasic.GetCharBasic() != null )
			{
				string strName = charInvenBasic.GetCharBasic()._name;
				stringBuilder.Append( LocalTextData.GetLocalText( 2808 ).Replace( "#", strName ).Replace( "@", ( iTargetCount - 1 ).ToString() ) );
			}
		}
		stringBuilder.Append( LocalTextData.GetLocalText( 229 ).Replace( "@", LocalTextData.GetLocalText( 2768 ) ) );
		if( FindObjectManager.instance )
		{
			FindObjectManager.instance.SetMessageBox( new MessageBoxData( stringBuilder.ToString(), gameObject, MsgBoxType.MSG_YESNO, 0f, 2179, 1693 ) );
		}
	}

	private void OnMsgOk()
	{
		_randomGoodsBasicList = null;
		// The cost is recomputed here from the slots at the moment of confirmation.
		WebServerModule.instance.Request( new CharSynthesisRequest( _growthUpDataList, GetSynthesisCurrency(), gameObject, OnCompleteSynthesisRequest ) );
	}

	private void OnMsgX()
	{
	}

	private void SetResultCharRandomGoodsList( List< RandomGoodsBasic > _resultList )
	{
		_randomGoodsBasicList = _resultList;
	}


	private void OnCompleteSynthesisRequest()
	{ 
		if( _randomGoodsBasicList != null && _randomGoodsBasicList.Count != 0 )
		{
			if( FindObjectManager.instance )
			{
				FindObjectManager.instance.SetDefaultCharScoutEffect( new DefaultCharScoutEffectData( _randomGoodsBasicList, "DefaultCharscout_Anim" ), _objectMainWindow );
			}
		}
		else
		{
			Debug.LogWarning( "OnCompleteSynthesisRequest Exception ResultChar empty" );
		}

		for( int i = 0, iMax = _growthUpDataList.Count; i < iMax; i++ )
		{
			_growthUpDataList[ i ].ClearData( 0 );
		}
		_curSelectItemArray = 0;

		// CompleteProcess waits one frame before resetting the inventory and this list.
		StartCoroutine( "CompleteProcess" );
	}

	IEnumerator CompleteProcess()
	{
		yield return null;

		// Reinitializes the grow inventory, sets its sort, scrolls it to the top, rebuilds this
		// list and hides the main window.
		_objectGrowInventory.SendMessage( "InitializeInventory", GameUtil.ParseInt( 5 ) );
		_objectGrowInventory.SendMessage( "SetSortType", new SortInfoData( 17, true, false, 5 ) );
		_objectGrowInventory.SendMessage( "StartPosition", GameUtil.ParseInt( ( int )0 ) );

		Initialize();

		if( _objectMainWindow != null )
		{
			_objectMainWindow.SetActive( false );
		}
	}

	/// <summary>
	/// SetDataList must run first so that ten empty slots exist before SetItemList and
	/// StartPosition use them.
	/// </summary>
	private void Initialize()
	{
		SetDataList();
		if( _uiWrapContent != null )
		{
			SetItemList();
		}
		StartPosition( 0 );
	}

	private void StartPosition( int _position )
	{
		gameObject.SendMessage( "ResetChildPositions" );
		if( _objectPanel )
		{
			_objectPanel.SendMessage( "Init" );
			// The panel offset is position times the wrap item size; position 0 gives 0.
			_objectPanel.SendMessage( "SetMovePanel", ( float )( _position * _uiWrapContent.itemSize ) );
		}
	}

	/// <summary>
	/// Each slot whose first stuff index is nonzero has its stuff unselected in the inventory and
	/// is cleared.
	/// </summary>
	private void SetDataList()
	{
		for( int i = 0, iMax = _growthUpDataList.Count; i < iMax; i++ )
		{
			if( _growthUpDataList[ i ].GetStuffIndex( 0 ) == 0 )
			{
				continue;
			}
			for( int j = 0, jMax = _growthUpDataList[ i ]._stuffList.Count; j < jMax; j++ )
			{
				_objectGrowInventory.SendMessage( "OnUnSelect", _growthUpDataList[ i ]._stuffList[ j ] );
			}
			_objectGrowInventory.SendMessage( "OnUnSelect", _growthUpDataList[ i ].GetStuffIndex( 0 ) );
			_growthUpDataList[ i ].ClearData( 0 );
		}

		// The list is then padded to ten: with 3 slots, slots 0 to 2 are cleared again and seven
		// new slots get ArrayIndex 3 to 9.
		if( _growthUpDataList.Count != _maxItemCount )
		{
			for( int i = 0; i < _maxItemCount; i++ )
			{
				CharGrowthUpRequestData growthData = GetGrowthDataByArray( ( uint )i );
				growthData.ClearData( 0 );
			}
		}
		SetCurrencyButton();
	}

	/// <summary>
	/// Renumbers each slot up to the requested one and returns it. Past the end, it appends one
	/// slot whose ArrayIndex is the old count: with 4 slots, asking for 7 appends ArrayIndex 4.
	/// </summary>
	private CharGrowthUpRequestData GetGrowthDataByArray( uint _array )
	{
		for( int i = 0, iMax = _growthUpDataList.Count; i < iMax; i++ )
		{
			_growthUpDataList[ i ].ArrayIndex = ( uint )i;
			if( i == _array )
			{
				return _growthUpDataList[ i ];
			}
		}
		CharGrowthUpRequestData growthData = new CharGrowthUpRequestData();
		growthData.ArrayIndex = ( uint )_growthUpDataList.Count;
		_growthUpDataList.Add( growthData );
		return growthData;
	}


	/// <summary>
	/// Returns the first slot whose first stuff index is nonzero, or null when none has one.
	/// </summary>
	private CharGrowthUpRequestData GetFirstTargetGrowthData()
	{
		for( int i = 0, iMax = _growthUpDataList.Count; i < iMax; i++ )
		{
			if( _growthUpDataList[ i ].GetStuffIndex( 0 ) == 0 )
			{
				continue;
			}
			if( _growthUpDataList[ i ].GetStuffIndex( 0 ) == 0 )
			{
				continue;
			}
			return _growthUpDataList[ i ];
		}
		return null;
	}

	/// <summary>
	/// True when any slot with a nonzero TargetIndex reports IsSpecialStuff.
	/// </summary>
	private bool IsSpecialStuff()
	{
		for( int i = 0, iMax = _growthUpDataList.Count; i < iMax; i++ )
		{
			if( _growthUpDataList[ i ].TargetIndex == 0 )
			{
				continue;
			}
			if( _growthUpDataList[ i ].IsSpecialStuff() )
			{
				return true;
			}
		}
		return false;
	}

	// Short List Initialize
	private void OnInitializeItem( GameObject _objectGrid, int _wrapIndex, int _realIndex )
	{
		if( !gameObject.activeInHierarchy )
		{
			return;
		}
		
		int iArray = Mathf.Abs( _realIndex );
		if( iArray < _maxItemCount )
		{
			_objectGrid.SetActive( true );
			_objectGrid.SendMessage( "SetItemList", _objectParent );
			_objectGrid.SendMessage( "SetGrowInventory", _objectGrowInventory );
			_objectGrid.SendMessage( "SetData", GetGrowthDataByArray( ( uint )iArray ) );
			// Each row gets the current selection so it can mark whether it is the selected slot.
			_objectGrid.SendMessage( "SelectItem", _curSelectItemArray );
		}
		else
		{
			_objectGrid.SetActive( false );
		}
	}

	/// <summary>
	/// Validates the selection, re-lays out the rows, sets the scroll range to cover ten slots and
	/// refreshes the inventory grid.
	/// </summary>
	private void SetItemList()
	{
		if( _growthUpDataList == null || _growthUpDataList.Count == 0 )
		{
			return;
		}
		SetSelectItemArray();
		gameObject.SendMessage( "ResetChildPositions" );
		
		_objectPanel.SendMessage( "Init" );
		_uiWrapContent.minIndex = -_maxItemCount;
		_uiWrapContent.maxIndex = 0;

		_objectGrowInventory.SendMessage( "UpdateGridItem" );
	}

	/// <summary>
	/// Keeps the selection only while some slot still has that ArrayIndex; otherwise it falls back
	/// to 0.
	/// </summary>
	private void SetSelectItemArray()
	{
		if( _curSelectItemArray != 0 )
		{
			for( int i = 0, iMax = _growthUpDataList.Count; i < iMax; i++ )
			{
				if( _growthUpDataList[ i ].ArrayIndex == _curSelectItemArray )
				{
					return;
				}
			}
		}
		_curSelectItemArray = 0;
	}

	/// <summary>
	/// If the current slot is not full, its picks are released and AutoSelectItem moves selection
	/// to the first slot with room, not to _array. If it is full, _array becomes the selection
	/// unless it is also full.
	/// </summary>
	private void OnSelectItem( uint _array )
	{
		if( _curSelectItemArray == _array )
		{
			return;
		}

		CharGrowthUpRequestData growthData = GetGrowthDataByArray( _curSelectItemArray );
		if( growthData.IsMaxSynthesisStuff() == false )
		{
			for( int i = 0, iMax = growthData._stuffList.Count; i < iMax; i++ )
			{
				_objectGrowInventory.SendMessage( "OnUnSelect", growthData._stuffList[ i ] );
			}
			growthData.ClearData( 0 );
			AutoSelectItem( _curSelectItemArray );
		}
		else
		{
			growthData = GetGrowthDataByArray( _array ); 
			if( growthData.IsMaxSynthesisStuff() == true )
			{
				return;
			}

			_curSelectItemArray = _array;
			growthData = GetGrowthDataByArray( _curSelectItemArray );
			_uiWrapContent.UpdateAllItem();
			_objectGrowInventory.SendMessage( "StartPosition", GameUtil.ParseInt( ( int )0 ) );
			_objectGrowInventory.SendMessage( "UpdateSynthesisGridItem", growthData.GetStuffIndex( 0 ) );
		}
	}

	/// <summary>
	/// Drops the slot, pads back to ten, selects the first slot with room, then refreshes the rows
	/// and the inventory grid for that slot.
	/// </summary>
	void AutoSelectItem( uint _removeIndex )
	{
		CharGrowthUpRequestData growthData = GetGrowthDataByArray( _removeIndex );
		RemoveItemProcess( growthData );
		
		_curSelectItemArray = AutoArraySelect( _curSelectItemArray );
		growthData = GetGrowthDataByArray( _curSelectItemArray );

		_uiWrapContent.UpdateAllItem();
		growthData = GetGrowthDataByArray( _curSelectItemArray );

		_objectGrowInventory.SendMessage( "StartPosition", GameUtil.ParseInt( ( int )0 ) );
		_objectGrowInventory.SendMessage( "UpdateSynthesisGridItem", growthData.GetStuffIndex( 0 ) );
	}

	/// <summary>
	/// Returns the list position of the first slot that is not full, or _index unchanged when all
	/// are full.
	/// </summary>
	private uint AutoArraySelect( uint _index )
	{
		for( int i = 0, iMax = _growthUpDataList.Count; i < iMax; i++ )
		{
			if( _growthUpDataList[ i ].IsMaxSynthesisStuff() == true )
			{
				continue;
			}
			_index = ( uint )i;
			break;
		}
		return _index;
	}

	void AddStuff( uint _invenIndex )
	{
		CharGrowthUpRequestData growthData = GetGrowthDataByArray( _curSelectItemArray );
		if( growthData.AddSynthesisStuff( _invenIndex ) )
		{
			if( growthData.IsMaxSynthesisStuff() )
			{
				uint fullindex = AutoArraySelect( _curSelectItemArray );
				// The current slot is full, so the same index comes back only when no slot has
				// room; then the view is only refreshed.
				if( fullindex == _curSelectItemArray )
				{
					_uiWrapContent.UpdateAllItem();
					_objectGrowInventory.SendMessage( "StartPosition", GameUtil.ParseInt( ( int )0 ) );
					_objectGrowInventory.SendMessage( "UpdateSynthesisGridItem", growthData.GetStuffIndex( 0 ) );
				}
				else
				{
					OnSelectItem( fullindex );
				}
			}
			else
			{
				_uiWrapContent.UpdateAllItem();
				_objectGrowInventory.SendMessage( "UpdateSynthesisGridItem", growthData.GetStuffIndex( 0 ) );
			}
			SetCurrencyButton();
		}
		else
		{
			// A rejected add is undone on the inventory side as well.
			_objectGrowInventory.SendMessage( "OnUnSelect", _invenIndex );
		}
	}

	/// <summary>
	/// Removing slot 2 of ten renumbers the other nine as 0 to 8; GetGrowthDataByArray(9) then
	/// appends a new last slot.
	/// </summary>
	void RemoveItemProcess( CharGrowthUpRequestData _removeData )
	{
		if( _removeData != null )
		{
			_growthUpDataList.Remove( _removeData );
		}

		for( int i = 0; i < _maxItemCount; i++ )
		{
			if(  i < _growthUpDataList.Count )
			{
				_growthUpDataList[ i ].ArrayIndex = ( uint )i;
			}
			else
			{
				GetGrowthDataByArray( ( uint )i );
			}
		}
	}

	private void OnSelectStuffCharInfoByInvenIndex( uint _uIndex )
	{
		_objectMainWindow.SendMessage( "ShowCharViewer", _uIndex );
	}

	private void SetCurrencyButton()
	{
		_objectSynthesisContain.SendMessage( "SetSynthesisButton", GetSynthesisCurrency() );
	}

	/// <summary>
	/// Only slots with nonzero first and second stuff count, each adding its whole stuff list: a
	/// slot with three stuff adds 3, and a slot with one stuff adds 0.
	/// </summary>
	private int GetSynthesisTargetCount()
	{
		int iCount = 0;
		for( int i = 0, iMax = _growthUpDataList.Count; i < iMax; i++ )
		{
			if( _growthUpDataList[ i ].GetStuffIndex( 0 ) == 0 )
			{
				continue;
			}
			if( _growthUpDataList[ i ].GetStuffIndex( 1 ) == 0 )
			{
				continue;
			}
			iCount += _growthUpDataList[ i ]._stuffList.Count;
		}
		return iCount;
	}

	/// <summary>
	/// Sums LevelupGold over the same slots that GetSynthesisTargetCount counts.
	/// </summary>
	private int GetSynthesisCurrency()
	{
		int iCurrency = 0;
		for( int i = 0, iMax = _growthUpDataList.Count; i < iMax; i++ )
		{
			if( _growthUpDataList[ i ].GetStuffIndex( 0 ) == 0 )
			{
				continue;
			}
			if( _growthUpDataList[ i ].GetStuffIndex( 1 ) == 0 )
			{
				continue;
			}
			iCurrency += _growthUpDataList[ i ].LevelupGold;
		}
		return iCurrency;
	}
}
