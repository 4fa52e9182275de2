using UnityEngine;

/// <summary>
/// Screen for upgrading an equipment's random options; one request per press, or a repeat loop
/// driven by the result effect calling CheckOnCompleteEffect after each run.
/// </summary>
public class EquipmentSmeltingContain : MonoBehaviour
{
	public GameObject _objectParent;										// 자기 자신의 미니탭 컨테이너의 부모 오브젝트
	public Transform _transEquipSmelting;									// 일반 강화창을 옮기기 위한 Transform
	public GameObject _objectResultEff;										// 강화결과 이펙트 오브젝트
	public GameObject _objectEquipSmeltingRepeatAlarm;						// 강화 반복 도중 보여줄 반복현황 오브젝트
	public GameObject _objectEquipmentSmeltingPreviewWindow;				// 강화 미리보기 창 오브젝트
	public GameObject _objectEquipSmeltingRepeatSettingWindow;				// 강화 반복 설정창 오브젝트
	public GameObject _objectRuneGradeMainIcon;								// 장비 아이콘 오브젝트
	public GameObject _objectSortActionButton;								// 강화 버튼 오브젝트
	public GameObject _objectRepeatButton;									// 강화 반복 버튼 오브젝트
	public GameObject _objectOption;										// 강화 옵션 그룹 오브젝트
	public GameObject _objectResourceIcon;									// 강화 시료 아이콘 오브젝트
	public GameObject[] _objectRanOptionList;								// 강화 옵션 오브젝트 배열
	public UILabel _labelEquipName;											// 장비 이름 라벨
	public UILabel _labelResourceName;										// 시료 이름 라벨
	public UILabel _labelResourceInvenCountLabel;							// 시료 개수 라벨
	public Color _enoughColorTop, _enoughColorBot;							// 시료 수량 충분할때 그라데이션 색상 (한 쌍)
	public Color _notEnoughColorTop, _notEnoughColorBot;					// 시료 수량 부족할때 그라데이션 색상 (한 쌍)

	private GameObject _objectEquipIcon;										// 장비 아이콘 연결용 Gameobject
	private ViewerCardInfo _viewerCardInfo = null;								// 보여줄 장비 정보
	private SmeltingBasic _smeltingBasic = null;								// 강화 데이터
	private ResourcesBasic _stuffResourceBasic;									// 강화 시료 데이터
	private EquipmentBasic _startBasic = null;									// 강화 전 장비 정보
	private EquipmentBasic _equipmentBasic = null;								// 강화 중 장비 정보
	private EquipmentBasic _resultBasic = null;									// 강화 결과 장비 정보
	private EquipmentBasic _failResultBasic = null;								// 강화 실패 시료정보
	private EquipmentBasic _beforeResultBasic = null;							// 강화 실패 시 돌아가는 장비 정보
	private GameObject _objectCharInventoryWindow;								// 엔트리 장비 인벤 윈도우
	private EquipSmeltingRepeatData _repeatData = new EquipSmeltingRepeatData();// 강화 반복 옵션

	/// <summary>
	/// 강화 탭 새로고침
	/// </summary>
	void OnMoveScreenIn()
	{
		UpdateGoldState();
	}

	/// <summary>
	/// 강화 탭 나가기창
	/// </summary>
	void OnMoveScreenOut()
	{
	}

	/// <summary>
	/// 장비 미니탭 정보창
	/// </summary>
	/// <param name="_viewerInfoData"></param>
	private void SetEquipmentSmeltingWindow( ViewerCardInfo _viewerInfoData )
	{
		_transEquipSmelting.localPosition = Vector3.zero;

		_viewerCardInfo = _viewerInfoData;
		_startBasic = null;
		_resultBasic = null;
		_failResultBasic = null;
		_beforeResultBasic = null;

		// A nonzero other-inventory index takes precedence over the character inventory index;
		// both zero leaves the window without equipment data.
		if( _viewerCardInfo.GetOtherInvenIndex() != 0 ) // 다른사람 장비창이면..
		{
			EquipInvenBasic equipInvenBasic = EquipInvenManager.GetEquipInvenByIndex( _viewerCardInfo.GetOtherInvenIndex() );
			SetSmeltingInfoByEquipmentBasic( equipInvenBasic.GetBasic() );
		}
		else if( _viewerCardInfo.GetCharInvenIndex() != 0 ) // 본인 장비창이면..
		{
			int code = 0;
			CharInvenBasic charInvenBasic = CharInvenManager.GetCharInvenByIndex( _viewerCardInfo.GetCharInvenIndex() );
			// GetCount selects the slot here: 1 reads Slot1, any other value reads Slot2.
			if( _viewerCardInfo.GetCount() == 1 ) // 정상장비가 누른 대상
			{
				code = charInvenBasic.GetSlot1();
			}
			else // 펫장비가 누른 대상
			{
				code = charInvenBasic.GetSlot2();
			}

			EquipmentBasic equipmentBasic = EquipmentInfoData.GetEquipmentByCode( code );
			if( equipmentBasic != null )
			{
				SetSmeltingInfoByEquipmentBasic( equipmentBasic );
			}
			else
			{
				GameUtil.Log( "SetEquipmentSmeltingWindow Error _charInvenBasic Slot : " + _viewerCardInfo.GetCount() +
														" GetSlotCode : " + code );
			}
		}
	}

	/// <summary>
	/// 보여줄 장비 정보
	/// </summary>
	/// <param name="_basic"></param>
	private void SetSmeltingInfoByEquipmentBasic( EquipmentBasic _basic )
	{
		// Buttons are hidden first so that a null basic or missing smelting data leaves no action
		// available; the repeat button is shown again only after all checks pass.
		_objectSortActionButton.gameObject.SetActive( false );
		_objectRepeatButton.gameObject.SetActive( false );		
		if( _basic == null )
		{
			return;
		}

		_equipmentBasic = _basic;
		// The parent refreshes its icon from this window, so _equipmentBasic must be assigned
		// before this message.
		_objectParent.SendMessage( "SetEquipmentIconInfo" );

		SetOptionList();

		// Later cost checks, UpdateResource and UpdateGoldState all depend on this lookup; when it
		// fails they return early and the buttons stay hidden.
		_smeltingBasic = EquipmentInfoData.GetSmeltingBasicByIndex( _equipmentBasic._mainBasic._smeltingIndex );
		if( _smeltingBasic == null )
		{
			GameUtil.Log( "Error GetSmeltingBasic GetSmeltingBasicListByIndex return List null" );
			return;
		}
		UpdateResource();
		UpdateGoldState();
		ResourceInvenCountCheck();

		_objectRepeatButton.gameObject.SetActive( true );

		_objectRepeatButton.SendMessage( "Sort" );
	}

	/// <summary>
	/// 강화 시료 아이콘 변경
	/// </summary>
	private void UpdateResource()
	{
		if( _smeltingBasic == null )
		{
			GameUtil.Log( "UpdateRuneDust SmeltingBasic null" );
			return;
		}

		_stuffResourceBasic = ResourcesData.GetResourcesBasicByCode( _smeltingBasic._necessaryResourceIndex );
		if( _stuffResourceBasic != null )
		{
			_objectResourceIcon.SetActive( true );
			_objectResourceIcon.SendMessage( "ChangeSpriteByPath", _stuffResourceBasic._imageBigIcon );
			_objectResourceIcon.SendMessage( "SetText", _smeltingBasic._necessaryResourceCost.ToString() );
			_labelResourceName.text = _stuffResourceBasic._nameNoneBB;
		}
		else
		{
			GameUtil.Log( "UpdateRuneDust NotFound ResourceBasic " + _smeltingBasic._necessaryResourceCost );
			_objectResourceIcon.SetActive( false );
		}
	}

	/// <summary>
	/// 시료 수량 체크
	/// </summary>
	private void ResourceInvenCountCheck()
	{
		if( _smeltingBasic == null )
		{
			return;
		}

		// Defaults to the not-enough colours; they switch only when the held count covers the
		// cost, e.g. cost 5 with 5 held is enough.
		Color colorTop = _notEnoughColorTop;
		Color colorBot = _notEnoughColorBot;

		if( _stuffResourceBasic != null )
		{
			int count = ItemInvenManager.GetItemInvenCountByCode( ItemBigType.RESOURCE, _stuffResourceBasic._code );
			if( _smeltingBasic._necessaryResourceCost <= count )
			{
				colorTop = _enoughColorTop;
				colorBot = _enoughColorBot;
			}

			_labelResourceInvenCountLabel.gradientTop = colorTop;
			_labelResourceInvenCountLabel.gradientBottom = colorBot;
			_labelResourceInvenCountLabel.text = LocalTextData.GetLocalText( 222 ) + count.ToString();
		}
	}

	/// <summary>
	/// 강화 버튼 골드 보유량 업데이트
	/// </summary>
	private void UpdateGoldState()
	{
		if( _smeltingBasic == null )
		{
			GameUtil.Log( "UpdateGoldState SmeltingBasic null" );
			return;
		}

		// Re-enables the action button that SetSmeltingInfoByEquipmentBasic hid, so gold state is
		// only shown once smelting data exists.
		_objectSortActionButton.SetActive( true );
		_objectSortActionButton.SendMessage( "UpdateGoldState", _smeltingBasic._goldCost );
		_objectSortActionButton.SendMessage( "Sort" );

		// 강화 결과창이 켜져있는경우 -> 연속강화 결과창에 골드 갱신
		if( _objectResultEff.activeInHierarchy )
			_objectResultEff.SendMessage( "UpdateGoldState", _smeltingBasic._goldCost );
	}

	/// <summary>
	/// 장비 강화 옵션 리스트
	/// </summary>
	private void SetOptionList()
	{
		System.Collections.Generic.List<int> optionList = _equipmentBasic._subBasic.GetEquipRandomOptions();
		// Assumes _objectRanOptionList has at least as many entries as the equipment has options;
		// entries beyond the option count are turned off.
		for( int i = 0, iend = optionList.Count; i < iend; ++i )
		{
			_objectRanOptionList[i].SetActive( true );
			_objectRanOptionList[i].SendMessage( "SetRandomOptionIndex", i );
			_objectRanOptionList[i].SendMessage( "SetEquipmentBasic", _equipmentBasic );
		}
		for( int i = optionList.Count, iend = _objectRanOptionList.Length; i < iend; ++i )
		{
			_objectRanOptionList[i].SetActive( false );
		}
	}

	/// <summary>
	/// 버튼 액션 - 강화 시료 정보창
	/// </summary>
	public void OnClickResoueceInfo()
	{
		if( _stuffResourceBasic == null )
			return;

		if( FindObjectManager.instance != null )
			FindObjectManager.instance.SetResourceTooltip( _stuffResourceBasic );
	}

	/// <summary>
	/// 버튼 액션 - 강화 미리보기
	/// </summary>
	public void OnClickPrevInfo()
	{
		_objectEquipmentSmeltingPreviewWindow.SetActive( true );
		_objectEquipmentSmeltingPreviewWindow.SendMessage( "SetEquipSmeltingPreviewWindow", _equipmentBasic );
	}

	/// <summary>
	/// 강화 가능체크
	/// </summary>
	/// <param name="_msg"></param>
	/// <returns></returns>
	private bool IsAbleSmelting( bool _msg, bool _repeat )
	{
		if( _smeltingBasic == null )
			return false;

		// Dereferences _stuffResourceBasic without a null check, so this relies on UpdateResource
		// having found the resource.
		if( ItemInvenManager.GetItemInvenCountByCode( ItemBigType.RESOURCE, _stuffResourceBasic._code ) <
			_smeltingBasic._necessaryResourceCost ) // 필요 시료 수량을 보유하지않은 경우
		{
			// During the repeat-setting path a plain message box is shown; a single upgrade shows
			// a different text instead.
			if( _msg && _repeat )
			{
				if( FindObjectManager.instance != null )
					FindObjectManager.instance.SetMessageBox(
						new MessageBoxData( LocalTextData.GetLocalText( 2587 ), null, MsgBoxType.MSG_SHADOW_OK ) );
			}
			else
			{
				if( _msg && FindObjectManager.instance != null )
					FindObjectManager.instance.SetMessageBox(
						new MessageBoxData( LocalTextData.GetLocalText( 2595 ), null, MsgBoxType.MSG_SHADOW_OK ) );
			}
			return false;
		}
		if( UserDataManager.UserData.GetGold() <
			_smeltingBasic._goldCost ) // 필요 골드 수량을 보유하지않은 경우
		{
			if( _msg && _repeat )
			{
				if( FindObjectManager.instance != null )
					FindObjectManager.instance.SetMessageBox(
						new MessageBoxData( LocalTextData.GetLocalText( 21 ), null, MsgBoxType.MSG_SHADOW_OK ) );
			}
			else
			{
				// For a single upgrade, lacking gold opens the gold shop prompt rather than a
				// message.
				if( _msg && FindObjectManager.instance != null )
					FindObjectManager.instance.SetShopMoveMessageBox( new ShopMoveMessageBoxData( ShopTabType.STY_GOLD ) );
			}
			return false;
		}

		// No option left to raise means the upgrade is refused, checked after costs so cost
		// messages come first.
		if( IsAllS() )
		{
			if( _msg && FindObjectManager.instance != null )
			{
				FindObjectManager.instance.SetMessageBox(
					new MessageBoxData( LocalTextData.GetLocalText( 2597 ), null, MsgBoxType.MSG_SHADOW_OK ) );
			}
			return false;
		}

		return true;
	}

	/// <summary>
	/// 장비의 옵션이 모두 S인지?
	/// </summary>
	/// <returns></returns>
	private bool IsAllS()
	{
		System.Collections.Generic.List<int> optionList = _equipmentBasic._subBasic.GetEquipRandomOptions();
		for( int i = 0, iend = optionList.Count; i < iend; ++i )
		{
			// 6 is treated as the top option grade; an empty option list counts as all at top
			// grade.
			if( optionList[i] != 6 )
				return false;
		}

		return true;
	}

	/// <summary>
	/// 버튼 액션 - 강화 반복설정
	/// </summary>
	public void OnClickOpenRepeatSetting()
	{
		if( IsAbleSmelting( true, true ) == false )
			return;

		// Counters reset on every open so a previous run's progress never carries into the new
		// settings.
		_repeatData._currentRepeatCount = 0;
		_repeatData._repeatCount = 0;
		_repeatData._repeatSuccessCount = 0;
		_repeatData._resourceCode = _smeltingBasic._necessaryResourceIndex;
		_repeatData._basicResourceCost = _smeltingBasic._necessaryResourceCost;
		_repeatData._basicGoldCost = _smeltingBasic._goldCost;

		_repeatData.SetRepeatData();

		_objectEquipSmeltingRepeatSettingWindow.SetActive( true );
		_objectEquipSmeltingRepeatSettingWindow.SendMessage( "SetEquipSmeltingRepeatSettingWindow", _repeatData );
	}

	/// <summary>
	/// 버튼 액션 - 강화하기
	/// </summary>
	public void OnClickActionSmelting()
	{
		if( _smeltingBasic == null )
			return;

		if( IsAbleSmelting( true, false ) == false )
			return;

		if( _objectEquipSmeltingRepeatSettingWindow.activeSelf )
			_objectEquipSmeltingRepeatSettingWindow.gameObject.SetActive( false );

		// Remembers the equipment as it was before this upgrade run, and clears the earlier
		// results so the effect starts fresh.
		_startBasic = _equipmentBasic;
		_resultBasic = null;
		_failResultBasic = null;
		_beforeResultBasic = null;

		SmeltingEquipment();
	}

	/// <summary>
	/// 강화 버튼
	/// </summary>
	public void OnClickActionSmeltingByResult()
	{
		if( _smeltingBasic == null )
			return;

		if( IsAbleSmelting( true, false ) == false )
			return;

		if( _objectEquipSmeltingRepeatSettingWindow.activeSelf )
			_objectEquipSmeltingRepeatSettingWindow.gameObject.SetActive( false );

		// Unlike OnClickActionSmelting, earlier results are kept so the result window can keep
		// showing the chain of attempts.
		_startBasic = _equipmentBasic;

		SmeltingEquipment();
	}

	/// <summary>
	/// 서버에 장비/룬 강화 요청
	/// </summary>
	private void SmeltingEquipment()
	{
		uint invenIndex = 0;
		int charInvenCount = 0;

		if( _viewerCardInfo.GetOtherInvenIndex() != 0 ) // 남의 장비창
		{
			invenIndex = _viewerCardInfo.GetOtherInvenIndex();
		}
		else // 내 장비창
		{
			invenIndex = _viewerCardInfo.GetCharInvenIndex();
			// The slot count is sent only for the character inventory; for another inventory it
			// stays 0.
			charInvenCount = _viewerCardInfo.GetCount();
		}

		WebServerModule.instance.Request( new EquipmentSmelting( invenIndex, gameObject, _equipmentBasic,
																 charInvenCount,
																 OnCompleteSmeltingRequest ) );
	}

	/// <summary>
	/// 강화 실패 아이템 정보 세팅
	/// </summary>
	/// <param name="_failBasicCode"></param>
	private void SetFailResult( int _failBasicCode )
	{
		// Shifts the previous fail result down one step, so the effect can show the result before
		// the latest failure.
		_beforeResultBasic = _failResultBasic;
		_failResultBasic = EquipmentInfoData.GetEquipmentByCode( _failBasicCode );
	}

	/// <summary>
	/// 강화 중 서버 에러가 난 경우
	/// </summary>
	private void SmeltingError()
	{
		// Redraws the window from the unchanged equipment and stops any repeat so the loop cannot
		// continue after an error.
		SetSmeltingInfoByEquipmentBasic( _equipmentBasic );
		SetRepeatUpgrade( false );
		SetRepeatResultButton( false );
		_objectEquipSmeltingRepeatAlarm.gameObject.SetActive( false );
	}

	/// <summary>
	/// 강화 서버응답
	/// </summary>
	private void OnCompleteSmeltingRequest()
	{
		bool isSuccess = true;
		if( _viewerCardInfo.GetOtherInvenIndex() != 0 ) // 다른사람 장비창이면..
		{
			EquipInvenBasic invenBasic = EquipInvenManager.GetEquipInvenByIndex( _viewerCardInfo.GetOtherInvenIndex() );
			_resultBasic = invenBasic.GetBasic();

			// Success is judged only by _mainOptionRate changing; an equal rate counts as failure.
			if( _equipmentBasic._subBasic._mainOptionRate == _resultBasic._subBasic._mainOptionRate ) // * 강화전후 옵션강화 확률이 같다 -> 강화실패
			{
				isSuccess = false;
			}
			else if( _equipmentBasic._subBasic._mainOptionRate > _resultBasic._subBasic._mainOptionRate ) // * 강화전보다 옵션강화 확률이 낮은 경우 -> 이런경우는 절대로 없음 -> 나오면 : 확률 Down
			{
				GameUtil.Log( "!!!!SmeltingResult Error!!!!!!! [ DownGrade?? ]" );
				SetRepeatUpgrade( false );
			}
		}
		else // 내 장비창
		{
			CharInvenBasic charInvenBasic = CharInvenManager.GetCharInvenByIndex( _viewerCardInfo.GetCharInvenIndex() );
			// Count values other than 1 or 2 leave _resultBasic null and the comparison below
			// would then fail.
			if( _viewerCardInfo.GetCount() == 1 )
			{
				_resultBasic = EquipmentInfoData.GetEquipmentByCode( charInvenBasic.GetSlot1() );
			}
			else if( _viewerCardInfo.GetCount() == 2 )
			{
				_resultBasic = EquipmentInfoData.GetEquipmentByCode( charInvenBasic.GetSlot2() );
			}

			if( _equipmentBasic._subBasic._mainOptionRate == _resultBasic._subBasic._mainOptionRate ) // * 강화전후 옵션강화 확률이 같다 -> 강화실패
			{
				isSuccess = false;
			}
			else if( _equipmentBasic._subBasic._mainOptionRate > _resultBasic._subBasic._mainOptionRate ) // * 강화전보다 옵션강화 확률이 낮은 경우 -> 이런경우는 절대로 없음 -> 나오면 : 확률 Down
			{
				GameUtil.Log( "!!!!SmeltingResult Error!!!!!!! [ DownGrade?? ]" );
				SetRepeatUpgrade( false );
			}
		}

		// 강화 결과의 이펙트를 연출
		_objectResultEff.SetActive( true );
		_objectResultEff.SendMessage( "SetEventTrigger", gameObject );
		// Sent before the parent updates so the effect receives the pre-upgrade _equipmentBasic
		// alongside the result.
		_objectResultEff.SendMessage( "SetEffectEquipSmeltingResult",
									  new EquipSmeltingResultData( _startBasic, _equipmentBasic, _resultBasic,
																   _failResultBasic, _beforeResultBasic,
																   isSuccess ) );

		if( _objectParent.activeInHierarchy )
		{
			// 강화 끝나고 장비 결과 업데이트
			_objectParent.SendMessage( "UpdateEquipmentInfo" );
		}

		if( _repeatData._isUseRepeat )
		{
			// Counts attempts, both successful and failed; CheckOnCompleteEffect compares this
			// with _repeatCount.
			_repeatData._currentRepeatCount++;
			_objectEquipSmeltingRepeatAlarm.SetActive( true );
			_objectEquipSmeltingRepeatAlarm.SendMessage( "SetRepeatAlarm", _repeatData );
		}
		else
			_objectEquipSmeltingRepeatAlarm.SetActive( false );

		// Moves the window far off-screen while the result effect plays;
		// OnCloseSmeltingResultEffect and SetEquipmentSmeltingWindow put it back at zero.
		_transEquipSmelting.localPosition = new Vector3( -10000, 0, 0 );
	}

	/// <summary>
	/// 반복 강화가 켜져있을때만 강화 성공횟수 증가와 반복현황 갱신
	/// </summary>
	private void AddRepeatSuccessCount()
	{
		if( _repeatData._isUseRepeat )
		{
			_repeatData._repeatSuccessCount++;
			_objectEquipSmeltingRepeatAlarm.SetActive( true );
			_objectEquipSmeltingRepeatAlarm.SendMessage( "SetRepeatAlarm", _repeatData );
		}
	}

	/// <summary>
	/// 강화 이펙트 연출 완료 시 호출되는 함수
	/// </summary>
	private void CheckOnCompleteEffect()
	{
		// The result becomes the new current equipment, so every following check and request uses
		// the upgraded options.
		SetSmeltingInfoByEquipmentBasic( _resultBasic );
		bool isAllS = IsAllS();

		if( !_repeatData._isUseRepeat ) // * 강화 반복 아닌 경우
		{
			if( isAllS )
				SetRepeatResultButton( false );
			else
				SetRepeatResultButton( true );
			return;
		}

		// Stop conditions are checked in this order: all options at top grade, attempt count
		// reached, material short, gold short; otherwise the next request is sent.
		if( isAllS )
		{
			if( FindObjectManager.instance != null )
			{
				FindObjectManager.instance.SetMessageBox(
					new MessageBoxData( LocalTextData.GetLocalText( 2579 ), null, MsgBoxType.MSG_SHADOW_OK ) );
			}
			SetRepeatUpgrade( false );
			_objectEquipSmeltingRepeatAlarm.gameObject.SetActive( false );
			SetRepeatResultButton( !isAllS );
		}
		else if( _repeatData._currentRepeatCount >= _repeatData._repeatCount )
		{
			if( FindObjectManager.instance != null )
			{
				string message = LocalTextData.GetLocalText( 2578 );
				// The text's "@" placeholder is replaced with the requested repeat count.
				message = message.Replace( "@", _repeatData._repeatCount.ToString() );

				FindObjectManager.instance.SetMessageBox(
					new MessageBoxData( message, null, MsgBoxType.MSG_SHADOW_OK ) );
			}
			SetRepeatUpgrade( false );
			_objectEquipSmeltingRepeatAlarm.gameObject.SetActive( false );
			SetRepeatResultButton( !isAllS );
		}
		else if( ItemInvenManager.GetItemInvenCountByCode( ItemBigType.RESOURCE, _stuffResourceBasic._code ) <
				 _smeltingBasic._necessaryResourceCost )
		{
			if( FindObjectManager.instance != null )
				FindObjectManager.instance.SetMessageBox(
					new MessageBoxData( LocalTextData.GetLocalText( 2675 ), null, MsgBoxType.MSG_SHADOW_OK ) );
			SetRepeatUpgrade( false );
			_objectEquipSmeltingRepeatAlarm.gameObject.SetActive( false );
			SetRepeatResultButton( !isAllS );
		}
		else if( UserDataManager.UserData.GetGold() < _smeltingBasic._goldCost )
		{
			if( FindObjectManager.instance != null )
				FindObjectManager.instance.SetMessageBox(
					new MessageBoxData( LocalTextData.GetLocalText( 2675 ), null, MsgBoxType.MSG_SHADOW_OK ) );
			SetRepeatUpgrade( false );
			_objectEquipSmeltingRepeatAlarm.gameObject.SetActive( false );
			SetRepeatResultButton( !isAllS );
		}
		else
		{
			// Starts the next attempt without resetting _startBasic, so the effect compares
			// against the run's first state.
			SmeltingEquipment();
		}
	}

	private void SetRepeatUpgrade( bool _isRepeat )
	{
		// Clearing this only stops the loop after the current attempt finishes; the request
		// already sent still completes.
		_repeatData._isUseRepeat = _isRepeat;
	}

	/// <summary>
	/// 반복강화 중지 버튼 클릭 시 호출됨
	/// </summary>
	private void OnUserCancleClcik()
	{
		SetRepeatUpgrade( false );
		if( FindObjectManager.instance != null )
			FindObjectManager.instance.SetMessageBox(
				new MessageBoxData( LocalTextData.GetLocalText( 2577 ), null, MsgBoxType.MSG_SHADOW_OK ) );
	}

	private void SetRepeatResultButton( bool _isNextAble )
	{
		// * 연속강화 결과창이 켜져있는 경우에만 작동
		if( !_objectResultEff.activeInHierarchy )
			return;

		_objectResultEff.SendMessage( "SetButtonByNextAble", _isNextAble );
		if( _isNextAble )
			_objectResultEff.SendMessage( "UpdateGoldState", _smeltingBasic._goldCost );
	}

	/// <summary>
	/// 강화 결과창이 닫힐 때 호출됨
	/// </summary>
	private void OnCloseSmeltingResultEffect()
	{
		_transEquipSmelting.localPosition = Vector3.zero;

		UpdateCharInventory();
	}

	/// <summary>
	/// 내 장비창이 열려있으면 장비 정보를 갱신
	/// </summary>
	private void UpdateCharInventory()
	{
		if( _objectCharInventoryWindow == null )
			_objectCharInventoryWindow = FindObjectManager.instance.GetObject( "CharInventoryWindow - Modal" );

		if( _objectCharInventoryWindow != null && _objectCharInventoryWindow.activeInHierarchy )
		{
			_objectCharInventoryWindow.SendMessage( "ChangeEquipment" );
		}
	}
}
