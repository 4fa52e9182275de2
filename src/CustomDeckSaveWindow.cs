using UnityEngine;

/// <summary>
/// 커스텀덱 세이브 윈도우
/// </summary>
public class CustomDeckSaveWindow : MonoBehaviour
{
	////////////////////////////////////////////////////////////////////////////////////
	///외부 연결
	////////////////////////////////////////////////////////////////////////////////////
	public GameObject	_objectBattleReadyExtendWindow;	// 배틀레디확장창

	public GameObject	_objectItemList;				// 아이템 리스트
	public GameObject	_objectPrevPageButton;			// 이전 페이지 버튼
	public GameObject	_objectNextPageButton;			// 다음 페이지 버튼

	public UILabel		_labelTitle;
	public UILabel		_labelPageInfo;

	////////////////////////////////////////////////////////////////////////////////////
	///내부 모음
	////////////////////////////////////////////////////////////////////////////////////
	private int			_currentPage;					// 슬롯 페이지 넘버
	private int			_maxPageCount;					// 슬롯 페이지 수



	/// <summary>
	/// Set on quit so OnDisable skips the name sync and the back-button bookkeeping during
	/// application shutdown.
	/// </summary>
	bool _isApplicationQuit = false;
	void OnApplicationQuit()
	{
		_isApplicationQuit = true;
	}

	/// <summary>
	/// 커스텀덱 세이브 윈도우 전체 제어
	/// </summary>
	private void OnEnable()
	{
		// 뒤로가기 버튼
		BackButtonManager.OpenWindow( gameObject );

		_currentPage = 1;
		// Integer division: when the maximum slot count is not a multiple of the screen count, the
		// last partial page cannot be reached.
		_maxPageCount = CharDeckInfoData.GetMaxSlot() / CharDeckInfoData._customDeckSaveWindowScreenCount;
		SetTitle();
		// UpdatePageInfo also pushes page 1 into the item list, which resets the selection.
		UpdatePageInfo();
	}
	private void OnDisable()
	{
		if ( _isApplicationQuit )
			return;

		// 활성화된 슬롯 데이터 갱신을 한다
		CharDeckManager.CheckCustDeckNameChange( UserDataManager.UserData.GetMaxSaveSlot() );

		// 뒤로가기 버튼
		BackButtonManager.CloseWindow( gameObject );
	}

	/// <summary>
	/// 커스텀덱 세이브 윈도우 닫기 버튼 클릭
	/// </summary>
	public void OnCloseClick()
	{
		// 배틀레디확장창
		_objectBattleReadyExtendWindow.SendMessage( "OnChangeSaveDeckClose" );
	}

	/// <summary>
	/// 저장버튼 클릭
	/// </summary>
	public void OnSaveClick()
	{
		_objectItemList.SendMessage( "OnSaveClick" );
	}

	/// <summary>
	/// 슬롯 추가하기 버튼 클릭
	/// </summary>
	public void OnAddSaveSlotClick()
	{
		// 최대 슬롯 수 비교 처리.
		if ( UserDataManager.UserData.GetMaxSaveSlot() >= CharDeckInfoData.GetMaxSlot() )
		{
			if ( null != FindObjectManager.instance )
				FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText( 1919 ), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );

			return;
		}

		// 저장 슬롯 가격
		int		addSlotPrice = CharDeckInfoData.GetAddSlotPrice( UserDataManager.UserData.GetAddSaveSlot() );
		// 처리해야될 큐 가격
		int		processCount = 1;

		string		strLocalText = LocalTextData.GetLocalText( 1920 );
		// "$" in the local text is replaced by the price with thousands separators, for example
		// 12000 becomes 12,000, and "@" by the count.
		strLocalText = strLocalText.Replace( "$", string.Format( "{0:n0}", addSlotPrice ) );
		strLocalText = strLocalText.Replace( "@", processCount.ToString() );

		if ( null != FindObjectManager.instance )
			FindObjectManager.instance.SetCurrencyMessageBox( new CurrencyUseMessageBoxData( strLocalText, ElementType.ET_GOLD, 0, addSlotPrice, gameObject, 2166, 1693 ) );
	}

	/// <summary>
	/// 구입 확인
	/// </summary>
	private void OnMsgOk()
	{
		// 재화체크 한번 더 처리
		if ( UserDataManager.UserData.GetGold() < CharDeckInfoData.GetAddSlotPrice( UserDataManager.UserData.GetAddSaveSlot() ) )
		{
			if ( null != FindObjectManager.instance )
				FindObjectManager.instance.SetShopMoveMessageBox( new ShopMoveMessageBoxData( ShopTabType.STY_GOLD, false ) );
		}
		else
		{
			// 웹에게 요청을 보낸다.
			WebServerModule.instance.Request( new BuySaveUserDeckSlotRequest( OnCompleteAddSlotRequest ) );
		}
	}

	/// <summary>
	/// MsgX
	/// </summary>
	private void OnMsgX() { }

	/// <summary>
	/// 타이틀을 변경한다.
	/// </summary>
	private void SetTitle()
	{
		_labelTitle.text = LocalTextData.GetLocalText( 1922 ).Replace( "@", UserDataManager.UserData.GetMaxSaveSlot().ToString() ).Replace( "#", CharDeckInfoData.GetMaxSlot().ToString() );
	}

	/// <summary>
	/// 현재 슬롯 갯수를 요청을 받아서 갱신 처리를 해준다.
	/// </summary>
	private void OnCompleteAddSlotRequest()
	{
		//  타이틀 갱신 처리를 한다.
		SetTitle();

		// 슬롯 갯수에 대한 카운트를 구한다.
		int		pageCount = ( UserDataManager.UserData.GetMaxSaveSlot() / CharDeckInfoData._customDeckSaveWindowScreenCount )
									+ ( UserDataManager.UserData.GetMaxSaveSlot() % CharDeckInfoData._customDeckSaveWindowScreenCount == 0 ? 0 : 1 );
		// 구입한 슬롯카운트에 해당하는 페이지에 포커스를 맞추어준다.
		_currentPage = pageCount;
		// This uses UpdateAddSlot instead of SetCurrentPage so the newest slot is selected, not
		// the first one on the page.
		UpdateAddSlotInfo();
	}

	/// <summary>
	/// 윈도우 뒤로가기 버튼
	/// </summary>
	private void OnClose()
	{
		OnCloseClick();
	}



	/// <summary>
	/// 이전 슬롯 페이지로 이동
	/// </summary>
	public void OnClickPrevPage()
	{
		if ( _currentPage <= 1 )
			return;

		_currentPage--;
		UpdatePageInfo();
	}
	/// <summary>
	/// 다음 슬롯 페이지로 이동
	/// </summary>
	public void OnClickNextPage()
	{
		if ( _currentPage >= _maxPageCount )
			return;

		_currentPage++;
		UpdatePageInfo();
	}

	/// <summary>
	/// 슬롯 페이지 정보 갱신
	/// </summary>
	private void UpdatePageInfo()
	{
		_labelPageInfo.text = string.Format( "{0}/{1}", _currentPage.ToString(), _maxPageCount.ToString() );

		// Both buttons are recoloured only; the click handlers enforce the page limits separately.
		if ( _currentPage >= _maxPageCount )
			_objectNextPageButton.SendMessage( "SetButtonEnableColor", NguiButtonState.NBS_DISABLE );
		else
			_objectNextPageButton.SendMessage( "SetButtonEnableColor", NguiButtonState.NBS_NORMAL );

		if ( _currentPage <= 1 )
			_objectPrevPageButton.SendMessage( "SetButtonEnableColor", NguiButtonState.NBS_DISABLE );
		else
			_objectPrevPageButton.SendMessage( "SetButtonEnableColor", NguiButtonState.NBS_NORMAL );

		_objectItemList.SendMessage( "SetCurrentPage", _currentPage );
	}

	/// <summary>
	/// 슬롯 페이지 정보 갱신
	/// </summary>
	private void UpdateAddSlotInfo()
	{
		_labelPageInfo.text = string.Format( "{0}/{1}", _currentPage.ToString(), _maxPageCount.ToString() );

		if ( _currentPage >= _maxPageCount )
			_objectNextPageButton.SendMessage( "SetButtonEnableColor", NguiButtonState.NBS_DISABLE );
		else
			_objectNextPageButton.SendMessage( "SetButtonEnableColor", NguiButtonState.NBS_NORMAL );

		if ( _currentPage <= 1 )
			_objectPrevPageButton.SendMessage( "SetButtonEnableColor", NguiButtonState.NBS_DISABLE );
		else
			_objectPrevPageButton.SendMessage( "SetButtonEnableColor", NguiButtonState.NBS_NORMAL );

		_objectItemList.SendMessage( "UpdateAddSlot", _currentPage );
	}

}
