/*
 * A scrollable picker of skill-up materials that lists inventory characters four per row through a
 * UIWrapContent and keeps a working copy of the selection. Initialize copies the caller's list
 * into _uiSelectedItemList and then rebuilds the filtered list, provided the wrap content exists.
 * OnSelectTrigger edits only the working copy, and UpdateTargetList writes it back into the
 * caller's list before notifying _objectSkillUpContain. SetSortType and SetStuffList must run
 * before Initialize, because SetSortList reads both.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharSkillupSelectItemList : MonoBehaviour
{
	public GameObject _objectPanel;
	public GameObject _objectSkillUpContain;
	public GameObject _objectSelectCount;

	private UIWrapContent		_uiWrapContent;
	
	private const	int			MAX_SELECT_COUNT = 10;
	
	private int	 				_maxGridItem			= 4;
	private	int	 				_maxSortItem			= 0;

	private SortInfoData		_sortInfoData			= null;
	
	/// <summary>
	/// Holds the caller's list itself, not a copy; the caller sees selection changes only after
	/// UpdateTargetList writes them back.
	/// </summary>
	private List<uint>			_selectedItemList		= null;				//기존 데이터 리스트
	private List<uint> 			_uiSelectedItemList		= new List<uint>();	// ui용 선택된목록
	
	private List<CharInvenBasic>		_charInvenList		= new List<CharInvenBasic>();
	private List<CharInvenBasic>		_itemSortList		= new List<CharInvenBasic>();
	
	private List<CharGrowthUpRequestData>	_growthUpDataList = null;

	private int					_itemInMaxItem			= 4;					//한 라인당 최대 차지하는 칸, 현재는 4고정



	private void Awake()
	{
		_uiWrapContent						= gameObject.GetComponent<UIWrapContent>();
		// The wrap content calls OnInitializeItem for each row it positions, and that call fills
		// the row's cells.
		_uiWrapContent.onInitializeItem		= OnInitializeItem;

		Transform trGridParant	= gameObject.transform;

		//숨겨두었다가 위치를 계산하여 슬롯을 채워주는 형식
		for( int i = 0; i < _maxGridItem; ++i )
		{
			Object objPrefab		= Resources.Load( "Prefabs/CharUpgrade/CharSkillupGridItem_x4", typeof(GameObject) ) as GameObject;
			GameObject objGrid		= Instantiate( objPrefab, Vector3.zero, Quaternion.identity ) as GameObject;
			Transform trGrid		= objGrid.transform;

			trGrid.parent			= trGridParant;
			trGrid.localScale		= Vector3.one;
			trGrid.localPosition	= Vector3.zero;

			objGrid.SetActive( false );
		}
	}


	private void SetSortType( SortInfoData _data )
	{
		_sortInfoData = _data;
	}


	private void Initialize( List<uint> _targetList )
	{
		_maxSortItem		= 0;
		_selectedItemList	= _targetList;
		
		_uiSelectedItemList.Clear();
		
		for( int i = 0, maxCount = _selectedItemList.Count; i < maxCount; ++i )
		{
			_uiSelectedItemList.Add( _selectedItemList[i] );
		}
		
		_itemSortList.Clear();
		// 리스트를 세팅하는 함수 호출
		if( _uiWrapContent != null )
			SetList();
	}
	
	
	private void SetStuffList( List<CharGrowthUpRequestData> _growthUpDataList )
	{
		this._growthUpDataList = _growthUpDataList;
	}


	private void SetList()
	{
		gameObject.SendMessage( "ResetChildPositions" );
		// Page정보 갱신
		if( _objectPanel )
		{
			_objectPanel.SendMessage( "Init" );
		}
		
		// 내부 아이템들의 정보를 갱신
		UpdateGridItem();
		
		SetSelectCountText();
	}


	void OnInitializeItem( GameObject _objectGrid, int _wrapIndex, int _realIndex )
	{
		if( !gameObject.activeInHierarchy )					// 비활성화시 건너뜀
			return;
		
		_objectGrid.SetActive( true );
		
		int	itemMaxCount	= _itemSortList.Count;						// 리스트갯수
		// Because minIndex is negative and maxIndex is 0, realIndex is 0 or negative; Abs turns
		// row -2 into row 2, whose first item is 8.
		int itemIndex		= Mathf.Abs( _realIndex ) * _itemInMaxItem;	// 아이템의 시작 인덱스 설정
		
		//더이상 표시할 인덱스가 없을시 비활성화 하며 건너뜀
		GridItemListOut gridItem	= GameUtil.GetSafeComponent<GridItemListOut>( _objectGrid );

		if( itemIndex >= itemMaxCount )
		{
			_objectGrid.SetActive( false );
			return;
		}
		
		for( int i = 0; i < gridItem.GetCount(); ++i )
		{
			GameObject objItem	= gridItem.GetItem(i);
			
			if( objItem == null )
				continue;
			
			uint uniqueIndex	= 0;
			//UI On/Off
			objItem.SetActive( true );
			
			// 아이템 갯수가 인덱스를 넘지 않는 경우
			if( itemIndex < itemMaxCount )
			{
				uniqueIndex	= _itemSortList[itemIndex].GetIndex();
				//선택된 아이템 인지 체크하여 체크박스 ON/OFF
				objItem.SendMessage( "SetSelect", IsSelectIndex( _itemSortList[itemIndex].GetIndex() ) );
				//클릭 이벤트 세팅
				objItem.SendMessage( "SetEventTrigger", gameObject );
				//아이템의 별, 레벨, 이름, 아이콘 표시.
				objItem.SendMessage( "SetInvenIndex", uniqueIndex );
			}
			//그렇지 않으면 아이템 정보를 비활성화
			else
			{
				objItem.SendMessage( "SetEmpty" );
			}
			
			itemIndex++;
		}
	}


	private void SetSortList()
	{
		_itemSortList.Clear();
		
		//정렬된 리스트를 정리하며 세팅
		_charInvenList	= CharInvenManager.CharItemListSortByType( _sortInfoData, null );
		
		// Characters are skipped when null, at max skill level, missing CharBasic, with a negative
		// _growType, or already used as a material by any request.
		for( int i = 0, maxCount = _charInvenList.Count; i < maxCount; ++i )
		{
			CharInvenBasic charSkillupItem	= _charInvenList[i];
			
			if( charSkillupItem == null )												// Null Check
				continue;
			
			if( charSkillupItem.IsMaxSkillLevel() )											// 스킬 맥스 레벨 체크
				continue;
			
			CharBasic charBasic				= charSkillupItem.GetCharBasic();
			
			if( charBasic == null )														// 기본 정보 Null Check
				continue;
			
			if( charBasic._growType < 0 )
				continue;
			
			if( IsStuffIndex( charSkillupItem.GetIndex() ) )								 // 재료 설정 Check
				continue;
			
			_itemSortList.Add( _charInvenList[i] );
		}
		
		if( _maxSortItem == 0 )
		{
			// Computed only on the first sort after Initialize resets it to 0; Min(Max(cap, n), n)
			// always equals n, so the value is the filtered count at that time.
			_maxSortItem	= Mathf.Min( Mathf.Max( UserDataManager.UserData.GetMaxCharInventory(), _itemSortList.Count ), _itemSortList.Count );
		}
	}




	private bool IsContainItem( CharInvenBasic _invenBasic )
    {
        // STEP 1 : 재료로 선택된 의뢰 제외
        if ( IsSelectIndex( _invenBasic.GetIndex() ) == true )
			return false;
		
		return true;
    }


	private bool IsSelectIndex( uint _uniqueIndex )
	{
		for( int i = 0; i < _uiSelectedItemList.Count; ++i )
		{
			if( _uiSelectedItemList[i] == _uniqueIndex )
				return true;
		}
		return false;
	}


	private bool IsStuffIndex( uint _uniqueIndex )
	{
		for( int i = 0, maxCount = _growthUpDataList.Count; i < maxCount; ++i )
		{
			// Requests with TargetIndex 0 are skipped, so their materials do not hide characters.
			if( _growthUpDataList[i].TargetIndex == 0 )
				continue;
			
			if( _growthUpDataList[i]._stuffList.Contains( _uniqueIndex ) )
				return true;
		}
		return false;
	}


	private void UpdateGridItem()
	{
		//정렬된 아이템 리스트를 세팅
	    SetSortList();
		//랩 컨텐츠의 총 갯수에 보유한 재료를 갯수에 따라 갱신.
		int maxCreateGridItem = (_maxSortItem + (_itemInMaxItem - 1)) / _itemInMaxItem - 1;
		
		//WrapContents 설정 값 갱신
		_uiWrapContent.minIndex = -maxCreateGridItem;
		_uiWrapContent.maxIndex = 0;
		
		//WrapContent 업데이트
		_uiWrapContent.UpdateAllItem( );
	}


	/// <summary>
	/// Removing is refused when it would leave the selection empty (message 2686), and adding is
	/// refused at MAX_SELECT_COUNT (message 2745); after a change only the rows are redrawn, and
	/// the filtered list is not rebuilt.
	/// </summary>
	private void OnSelectTrigger( uint _uniqueIndex )
	{
		//이미 선택된 아이템이면 리스트에서 제거, 아니면 추가.
		if( _uiSelectedItemList.Contains( _uniqueIndex ) )
		{
			if( _uiSelectedItemList.Count > 1 )
			{
				_uiSelectedItemList.Remove( _uniqueIndex );
			}
			else
			{
				if( FindObjectManager.instance )
				{
					FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText( 2686 ),
																				  null,
																				  MsgBoxType.MSG_SHADOW_OK,
																				  0.0f,
																				  MsgCommandType.MCT_NONE,
																				  string.Empty,
																				  string.Empty,
																				  "GUI1*textbar_char1" ) );
				}

				return;
			}
		}
		else
		{
			//10마리 이상 선택 시 안내 문구를 띄우고 안됨.
			if( _uiSelectedItemList.Count >= MAX_SELECT_COUNT )
			{
				if( FindObjectManager.instance )
				{
					FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText( 2745 ),
																				  null,
																				  MsgBoxType.MSG_SHADOW_OK,
																				  0.0f,
																				  MsgCommandType.MCT_NONE,
																				  string.Empty,
																				  string.Empty,
																				  "GUI1*textbar_char1" ) );
				}

				return;
			}
			
			_uiSelectedItemList.Add( _uniqueIndex );
		}
		
		_uiWrapContent.UpdateAllItem( );
		
		SetSelectCountText();
	}
	
	
	private void SetSelectCountText()
	{
		// With 3 selected, the label text reads as the local text followed by "(3/10)".
		_objectSelectCount.SendMessage( "SetText", string.Format( "{0} ({1}/{2})", LocalTextData.GetLocalText( 2746 ), _uiSelectedItemList.Count, MAX_SELECT_COUNT ) );
	}


	private void UpdateTargetList()
	{
		//레벨업 처리에 사용되는 재료리스트(CharUpgradeTagetGridItem)에 저장.
		if( _selectedItemList != null )
		{
			// The caller's list is cleared and refilled in place rather than replaced, so every
			// holder of that list sees the new selection.
			_selectedItemList.Clear();
			
			for( int i = 0, maxCount = _uiSelectedItemList.Count; i < maxCount; ++i )
			{
				_selectedItemList.Add( _uiSelectedItemList[i] );
			}
		}

		_objectSkillUpContain.SendMessage( "UpdateTargetList" );
	}
}
