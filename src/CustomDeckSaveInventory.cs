/*
 * Pages through the user's custom deck save slots, fills a fixed set of slot buttons and tracks
 * which slot is selected for saving. The window calls SetCurrentPage or UpdateAddSlot, which work
 * out the page window, refresh the cached deck list, pick a selection, update the save button and
 * redraw the slots. Slot buttons report clicks through OnButtonSelect. OnSaveClick stores the
 * owner's battle play data into the selected slot.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 커스텀덱 세이브 인벤토리
/// </summary>
public class CustomDeckSaveInventory : MonoBehaviour
{
	////////////////////////////////////////////////////////////////////////////////////
	///외부 연결
	////////////////////////////////////////////////////////////////////////////////////
	public GameObject			_objectSaveButton;
	////////////////////////////////////////////////////////////////////////////////////
	///외부 설정
	////////////////////////////////////////////////////////////////////////////////////
	public List<GameObject>		_objectSlotList		= new List<GameObject>();

	////////////////////////////////////////////////////////////////////////////////////
	///내부 설정
	////////////////////////////////////////////////////////////////////////////////////
	private int					_currentPageNum;
	/// <summary>
	/// This is the index into _itemSortList of the first deck shown on the current page.
	/// </summary>
	private int					_startIndex;
	private int					_maxCount;
	
	/// <summary>
	/// This is the slot count the cached list was built for, and SortList rebuilds only when the
	/// user's count differs from it.
	/// </summary>
	private int					_maxSaveSlot;

	////////////////////////////////////////////////////////////////////////////////////
	///내부 변수
	////////////////////////////////////////////////////////////////////////////////////
	private List<CustomDeckBasic>	_itemSortList		= new List<CustomDeckBasic>();
	//선택된 슬롯 번호
	private int						_selectSlotNumber	= -1;




	/// <summary>
	/// 현재 선택된 커스텀덱 저장함 페이지 설정한다.
	/// </summary>
	private void SetCurrentPage( int _pageNum )
	{
		_currentPageNum = _pageNum;

		// 페이지 변경 시 선택슬롯은 초기화 처리한다.
		_selectSlotNumber = -1;

		// With pages of N slots, page 2 gives _maxCount 2N and _startIndex N. If N were 5, list
		// indexes 5 to 9 would be shown.
		_maxCount = _currentPageNum * CharDeckInfoData._customDeckSaveWindowScreenCount;
		_startIndex = _maxCount - CharDeckInfoData._customDeckSaveWindowScreenCount;
		SortList();

		// The first deck on the page becomes selected. A page past the end of the list leaves the
		// selection at -1, which keeps the save button disabled.
		if ( _startIndex < _itemSortList.Count )
			_selectSlotNumber = _itemSortList[_startIndex].GetSlotNumber();

		CheckSaveButton();
		UpdateGridItem();
	}

	/// <summary>
	/// 저장 슬롯 추가에 의한 저장함 페이지 갱신한다.
	/// </summary>
	private void UpdateAddSlot( int _pageNum )
	{
		_currentPageNum = _pageNum;
		_maxCount = _currentPageNum * CharDeckInfoData._customDeckSaveWindowScreenCount;
		_startIndex = _maxCount - CharDeckInfoData._customDeckSaveWindowScreenCount;
		SortList();

		// After a slot is added, the last deck in the list is selected instead of the page's first
		// deck.
		if ( 0 != _itemSortList.Count )
			_selectSlotNumber = _itemSortList[_itemSortList.Count - 1].GetSlotNumber();

		CheckSaveButton();
		UpdateGridItem();
	}



	/// <summary>
	/// 1. 현재 슬롯의 수
	/// 2. 활성화된 슬롯의 데이터 갱신
	/// 보급함 슬롯에 순차 정렬하여 저장한다.
	/// </summary>
	private void SortList()
	{
		// _maxSaveSlot starts at 0, so the first call builds the list whenever the user has any
		// slots. Later calls reuse the list until the count changes.
		if ( _maxSaveSlot != UserDataManager.UserData.GetMaxSaveSlot() )
		{
			_itemSortList.Clear();
			_maxSaveSlot = UserDataManager.UserData.GetMaxSaveSlot();

			for ( int i = 0; i < _maxSaveSlot; i++ )
			{
				CustomDeckBasic		deckBasic = CharDeckManager.GetCustomDeckBasicByKey( (int)i );

				// Missing keys are skipped, so later decks shift down and a list index need not
				// equal its key.
				if ( null == deckBasic )
					continue;

				_itemSortList.Add( deckBasic );
			}
		}
	}


	/// <summary>
	/// 그리드 아이템을 갱신한다.
	/// </summary>
	private void UpdateGridItem()
	{
		int		idx = _startIndex;

		// Slot i shows list entry _startIndex + i, and idx advances even for hidden slots.
		for ( int i = 0, max = _objectSlotList.Count; i < max; i++ )
		{
			if ( idx < _itemSortList.Count )
			{
				_objectSlotList[i].SetActive( true );
				_objectSlotList[i].SendMessage( "SetEventTrigger", gameObject );
				_objectSlotList[i].SendMessage( "SetSaveDeck", _itemSortList[idx] );
				// This comes after SetSaveDeck because the slot compares the selection with the
				// slot number of the deck it was just given.
				_objectSlotList[i].SendMessage( "OnSelectButton", _selectSlotNumber );
			}
			else
			{
				_objectSlotList[i].SetActive( false );
			}

			idx++;
		}
	}

	/// <summary>
	/// ButtonClickEvent (Slot Button)
	/// </summary>
	private void OnButtonSelect( int _slotNum )
	{
		_selectSlotNumber = _slotNum;
		CheckSaveButton();
		UpdateGridItem();
	}


	/// <summary>
	/// 저장버튼 활성/비활성 체크
	/// </summary>
	private void CheckSaveButton()
	{
		NguiButtonState		state = NguiButtonState.NBS_DISABLE;

		if ( _selectSlotNumber != -1 )
		{
			// The deck lookup uses the selected slot number minus one as its key.
			int		slotNum = _selectSlotNumber - 1;

			CustomDeckBasic		deckBasic = CharDeckManager.GetCustomDeckBasicByKey( slotNum );

			if ( null != deckBasic )
				state = NguiButtonState.NBS_NORMAL;
		}

		_objectSaveButton.SendMessage( "SetButtonEnableColor", state );
	}

	/// <summary>
	/// 저장버튼 클릭
	/// </summary>
	private void OnSaveClick()
	{
		if ( _selectSlotNumber != -1 )
		{
			int		slotNum = _selectSlotNumber - 1;

			CustomDeckBasic		deckBasic = CharDeckManager.GetCustomDeckBasicByKey( slotNum );

			if ( null != deckBasic )
			{
				// Saves under the deck's new name and then reports completion with the slot name
				// in brackets.
				CharDeckManager.SaveCustomDeckByBattlePlayData( slotNum, deckBasic.GetNewName(), BattlePlayManager.GetOwnerPlayData() );

				if ( null != FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox( new MessageBoxData( "[" + deckBasic.GetSlotName() + "] " + LocalTextData.GetLocalText ( 383 ), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );		//383번 : 덱 저장하기를 완료하였습니다. 
			}

			UpdateGridItem();
		}
	}
}
