/*
 * Modal card viewer that shows one item, currency or character described by a ViewerCardInfo.
 * Awake builds one viewer prefab per named element slot. SetCardModalViewerInfo hides them all,
 * then activates the one matching the info's element type and feeds it data from the game tables.
 * The button handlers act on the stored info: opening the review board or acquisition list for
 * characters, and linking characters, equipment or soul items into chat. OnClose hides the window,
 * clears the info and notifies the info's trigger object by its close method name. Enable and
 * disable register the window with BackButtonManager.
 */
using UnityEngine;

/// <summary>
/// 카드 모달 정보 웹도구
/// </summary>
public class ViewerCardWindow : MonoBehaviour 
{
	public Transform 				_transViewerParent;

	public GameObject 				_objectCharGetPlaceWindow;

	public GameObject 				_objectGetInfoButton;
	public GameObject 				_objectChetSendButton;

	public GameObject 				_objectEffectDummyCard;

	/// <summary>
	/// Indexed by element type. Slots whose prefab name is empty stay null.
	/// </summary>
	private GameObject[]			_objectElementItemViewer	= new GameObject[21];

	/// <summary>
	/// Prefab names by slot, e.g. index 1 CharacterViewer and index 19 SoulItemViewer. The slot
	/// numbers line up with the indices the switch in SetCardModalViewerInfo activates.
	/// </summary>
	private string[]				_stringItemViewerName		= 
			{ string.Empty, "CharacterViewer", "EquipmentViewer",	string.Empty,		string.Empty,			"RandomBoxViewer",
									"ResourcesViewer",	"CurrencyViewer",	string.Empty,		string.Empty,			string.Empty,
									string.Empty,		string.Empty,		string.Empty,		string.Empty,			string.Empty,
									"CostumeViewer", 	string.Empty,		string.Empty,			"SoulItemViewer", string.Empty };

	private ViewerCardInfo			_viewerInfoData;
	private GameObject				_objectPostsWindow;

	void Awake()
	{
		// Nothing is built when the interface prefab root is missing, which leaves every slot
		// null.
		if( null != GameUtil.InterfacePrefabs() )
		{
			for( int i = 0; i < 21; ++i )
			{
				if( _stringItemViewerName[i] == string.Empty )
					continue;

				_objectElementItemViewer[i] = GameUtil.GetPrefabs( "Prefabs/ViewerGUI/" + _stringItemViewerName[i], _transViewerParent );

				// Each viewer is activated, placed at the parent's origin, then hidden until a
				// card selects it.
				_objectElementItemViewer[i].SetActive( true );

				Transform			_trans	= _objectElementItemViewer[i].transform;

				_trans.localPosition 		= Vector3.zero;

				_objectElementItemViewer[i].SetActive( false );
			}
		}
	}


	/// <summary>
	/// 타입으로 구분해서 띄워줌
	/// </summary>
	void SetCardModalViewerInfo( ViewerCardInfo _viewerinfo )
	{
		// Buttons and the effect card are reset on every call, so nothing from the previous card
		// stays visible.
		_objectChetSendButton.SetActive( false );
		_objectGetInfoButton.SetActive( false );

        _objectEffectDummyCard.SetActive(false);

        _viewerInfoData	= _viewerinfo;

		if( _viewerInfoData.IsShowEffect() )
		{
			_objectEffectDummyCard.SetActive( true );
		}

		for( int i = 0; i < 21; ++i )
		{
			if( _objectElementItemViewer[i] == null )
				continue;

			_objectElementItemViewer[i].SetActive( false );
		}

		// The int is narrowed to byte before the enum cast, so only its low 8 bits choose the
		// case.
		ElementType _type		= (ElementType)(byte)_viewerInfoData.GetElementType();

		// Element types with no case leave every viewer hidden.
		switch( _type )
		{
		case ElementType.ET_RESOURCES:			// 자원 카드
			{
				ResourcesBasic		_resourcesBasic = ResourcesData.GetResourcesBasicByCode( _viewerInfoData.GetCode() );

				if( null != _resourcesBasic )
				{
					_objectElementItemViewer[6].SetActive( true );
					_objectElementItemViewer[6].SendMessage( "SetResourcesBasic", _resourcesBasic );
					_objectElementItemViewer[6].SendMessage( "SetItemCount", _viewerInfoData.GetCount() );
				}
			}
			break;
		case ElementType.ET_RANDOM_BOX:			// 랜덤 박스 카드
			{
				RandomBoxBasic		_randomBoxBasic = RandomBoxData.GetRandomBoxBasic( _viewerInfoData.GetCode() );

				if( null != _randomBoxBasic )
				{
					_objectElementItemViewer[5].SetActive( true );
					_objectElementItemViewer[5].SendMessage( "SetRandomBoxBasic", _randomBoxBasic );
				}
			}
			break;
		case ElementType.ET_CHAR:				// 캐릭터 카드
			{
                CharBasic			_charBasic = CharInfoData.GetCharBasicByCode( _viewerInfoData.GetCode() );

				if( null == _charBasic )
				{
					// A missing table entry returns with every viewer hidden, leaving the window
					// empty.
					return;
				}


				_objectElementItemViewer[1].SetActive( true );
				_objectElementItemViewer[1].SendMessage( "SetViewerType", GameUtil.ParseInt( 5 ) );
                _objectElementItemViewer[1].SendMessage("SetOtherCharBasic", _charBasic);

            }
			break;
		case ElementType.ET_EQUIP:				// 장비에 대한 카드
			{
				// The chat button is enabled before the lookup, so it stays visible even when the
				// equipment is not found.
				_objectChetSendButton.SetActive( true );
				EquipmentBasic		_equipmentBasic = EquipmentInfoData.GetEquipmentByCode( _viewerInfoData.GetCode() );

				if( null == _equipmentBasic )
				{
					return;
				}

				_objectElementItemViewer[2].SetActive( true );
				_objectElementItemViewer[2].SendMessage( "SetEquipmentBasicBySmallMenu", _viewerInfoData );
			}
			break;
		case ElementType.ET_EX_EQUIP_PARSING_INFO:
			{
				RuneParsingCodeGroupBasic _runeParsingBasic = EquipmentInfoData.GetRuneParsingBasic( _viewerInfoData.GetCode() );

				if( null == _runeParsingBasic )
				{
					return;
				}

				// Rune parsing info reuses the equipment viewer in slot 2 through a different
				// message.
				_objectElementItemViewer[2].SetActive( true );
				_objectElementItemViewer[2].SendMessage( "SetEquipmentPasingBasic", _runeParsingBasic );
			}
			break;
		case ElementType.ET_SOUL_ITEM:			// 소울에 대한 카드
			{
				// Soul items go straight to slot 19 with the whole info object; no table lookup
				// happens here.
				_objectChetSendButton.SetActive( true );
				_objectElementItemViewer[19].SetActive( true );
				_objectElementItemViewer[19].SendMessage( "SetSoulItemBasicBySmallMenu", _viewerInfoData);
			}
			break;
		case ElementType.ET_COSTUME:	//코스튬 카드
			{
				CostumeBasic		_costumeBasic = CostumeData.GetCostumeBasicByCostumeCode( _viewerInfoData.GetCode() );

				if( _costumeBasic == null )
				{
					GameUtil.Log( "_costumeBasic null : "+ _viewerInfoData.GetCode() );
					return;
				}

				_objectElementItemViewer[16].SetActive( true );
				_objectElementItemViewer[16].SendMessage( "SetCharaterImage", _costumeBasic );
			}
			break;
		// All these currencies share the currency viewer in slot 7, built from the element type
		// and the count.
		case ElementType.ET_DUELSWORD:			// 재화
		case ElementType.ET_GOLD:
		case ElementType.ET_JEWELRY:
		case ElementType.ET_ESCORTSTONE:
		case ElementType.ET_ENERGY:
		case ElementType.ET_MOVEMENT:
		case ElementType.ET_MEDAL:
		case ElementType.ET_HONORPOINT:
		case ElementType.ET_ARENASWORD:			
		case ElementType.ET_EXP:
		case ElementType.ET_NEWSTAR_DUELSWORD:
		case ElementType.ET_MONSTER_HORN:
		{
				_objectElementItemViewer[7].SetActive( true );
				_objectElementItemViewer[7].SendMessage( "SetCurrencyData", new CurrencyIconData( _viewerInfoData.GetElementType(), _viewerInfoData.GetCount() ) );
			}
			break;
		// Achievement score also uses slot 7, but through the extended-data message.
		case ElementType.ET_EX_ACHIEVEMENT_SCORE:
			{
				_objectElementItemViewer[7].SetActive( true );
				_objectElementItemViewer[7].SendMessage( "SetEXCurrencyData", new CurrencyIconData( _viewerInfoData.GetElementType(), _viewerInfoData.GetCount() ) );
			}
			break;
		}
	}

	/// <summary>
	/// 게시판 버튼 누를때 샐행
	/// </summary>
	public void OnClickPostsButton()
	{
		if( _viewerInfoData == null )
			return;
		
		// Only element type 1, which OnClickChatSend treats as a character, opens the review
		// board.
		if( 1 != _viewerInfoData.GetElementType() )
			return;

		CharBasic					_charBasic	= CharInfoData.GetCharBasicByCode( _viewerInfoData.GetCode() );

		if( _charBasic != null )
		{
			// Category 0 is sent together with the character's unique code to build the review
			// list.
			int						_category	= 0;
			int						_uniqueCode	= _charBasic.GetUniqueCode();



			// The review window is looked up once and then cached in _objectPostsWindow.
			if( _objectPostsWindow == null && FindObjectManager.instance != null )
				_objectPostsWindow = FindObjectManager.instance.GetObject( "ReviewWindow" );

			// If the review window is already open, this viewer closes itself before the review
			// window is refreshed.
			if( _objectPostsWindow.activeSelf )
			{
				gameObject.SendMessage( "OnClose" );
			}

			_objectPostsWindow.SetActive( true );
			_objectPostsWindow.SendMessage( "SetReviewWindow", new ReviewPostsListData( _category, _uniqueCode ) );

		}
	}

	/// <summary>
	/// 정보 얻기 할 때, (용병 관련 )
	/// </summary>

	public void OnClickGetInfo()
	{
		if( _viewerInfoData == null )
			return;
		
		// As with the review board, only element type 1 opens the acquisition list, and only when
		// its character is found.
		if( 1 != _viewerInfoData.GetElementType() )
			return;
		
		CharBasic					_charBasic	= CharInfoData.GetCharBasicByCode( _viewerInfoData.GetCode() );
		
		if( _charBasic != null )
		{
			int				_code = _viewerInfoData.GetCode();

			_objectCharGetPlaceWindow.SetActive( true );
			_objectCharGetPlaceWindow.SendMessage( "SetCharGetPlaceList", _code );
		}
	}


	/// <summary>
	/// 채팅에서 보기로 보내기 
	/// </summary>

	public void OnClickChatSend()
	{
		if( _viewerInfoData == null )
			return;

		if( null == ChannelManager.instance )
			return;

		// A character is linked only when battle data was supplied. Equipment and soul items are
		// rebuilt from their codes.
		if( 1 == _viewerInfoData.GetElementType() )			// 대상이 캐릭 인경우
		{
			if( null != _viewerInfoData.GetBattleCharData() )
			{
				ChannelManager.instance.SetLinkItemByCharacter( _viewerInfoData.GetBattleCharData() );
			}
		}
		else if( 2 == _viewerInfoData.GetElementType() )		// 대상이 장비인경우
		{
			int					_equipCode = _viewerInfoData.GetCode();

			ChannelManager.instance.SetLinkItemByEquipment( new EquipmentExtendsData( _equipCode ) );
		}
		else if( 19 == _viewerInfoData.GetElementType() )
		{
			ChannelManager.instance.SetLinkItemBySoulItem( new SoulItemExtendsData( _viewerInfoData.GetCode() ) );
		}
		// The viewer closes after any link attempt, including element types that have no link.
		gameObject.SendMessage( "OnClose" );
	}

	void OnEnable()
	{
		// Paired with OnDisable, so the window is registered with BackButtonManager exactly while
		// it is active.
		BackButtonManager.OpenWindow( gameObject );
	}

	void OnDisable()
	{
		BackButtonManager.CloseWindow( gameObject );
	}

	public void OnClose()
	{
		// The window hides first, so OnDisable runs before the trigger object is notified.
		gameObject.SetActive( false );

		if( null == _viewerInfoData )
		{
			return;
		}

		string		_closeFunc		= _viewerInfoData.GetCloseFunc();
		GameObject	_triggerObject	= _viewerInfoData.GetObjectEventTrigger();
		
		// Clearing before the callback means info set during that callback survives, and a second
		// OnClose does nothing more.
		_viewerInfoData				= null;

		// A trigger that is missing or inactive in the hierarchy is not sent the close message.
		if( _triggerObject != null &&
		    _triggerObject.activeInHierarchy )
		{
			_triggerObject.SendMessage( _closeFunc );	// 다정보를 보다가 닫은 시점에서 함수를 부를경우.
		}

	}
}
