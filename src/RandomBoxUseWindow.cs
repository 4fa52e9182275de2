/*
 * Plays a random box opening: a box is chosen from an inventory item or the newbie box code, then
 * CardAction animates the box and each reward in _goodsList into a per-type viewer card, and the
 * window closes through OnClose. _state gates OnClose: in RS_START a close request skips the box
 * animation, in RS_END it notifies the calling window and result viewer and hides itself, and
 * otherwise it is ignored. OnEnable and OnDisable reset the state, coroutines and viewers so each
 * opening starts from the same state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomBoxUseWindow : MonoBehaviour
{
	public Animation	_randomBoxAnim					= null;

	public GameObject	_objectRandomBoxEffectAnim		= null;
	public Animation	_randomBoxEffectAnim			= null;

	public GameObject	_objectCardFlashing				= null;
	public GameObject	_objectTouchCard				= null;
	public Transform	_transformCardParent			= null;
	public GameObject	_objectBlack					= null;
	public GameObject	_objectBackGround				= null;
	public UISprite		_cardBackground1				= null;
	public UISprite		_cardBackground2				= null;

	public Vector3		_startPos						= Vector3.zero;
	public Vector3		_targetPos						= Vector3.zero;

	public GameObject	_objectButtonClose				= null;

	GameObject			_objectCallWindow				= null;
	GameObject			_objectResultViewer				= null;


	ItemInvenBasic		_itemInvenBasic					= null;
	RandomGoodsBasic	_goodsBasic						= null;

	/// <summary>
	/// Viewer objects indexed by ElementType value; entries stay null where no viewer name is
	/// given.
	/// </summary>
	GameObject[] 		_objectCardViewer				= new GameObject[ (int)ElementType.ET_MAX ];
	/// <summary>
	/// Its length must equal ET_MAX because the size is given, so a new ElementType value needs a
	/// matching entry here; seven types get a viewer prefab.
	/// </summary>
	string[]			_stringItemViewerName			= new string[ (int)ElementType.ET_MAX ]
	{
		string.Empty ,
		"CharacterViewer" ,
		"EquipmentViewer" ,
		string.Empty ,
		string.Empty ,
		"RandomBoxViewer" ,
		"ResourcesViewer" ,
		"CurrencyViewer" ,
		string.Empty ,
		string.Empty ,
		string.Empty ,
		string.Empty ,
		string.Empty ,
		string.Empty ,
		string.Empty ,
		string.Empty ,
		"CostumeViewer" ,
		string.Empty ,
		string.Empty ,
		"SoulItemViewer" ,
		string.Empty 
	};

	/// <summary>
	/// Rewards shown in order by CardAction; OnClose hands the last one to the result viewer.
	/// </summary>
	List<RandomGoodsBasic>			_goodsList		= new List<RandomGoodsBasic>();

	RandomBoxEventState				_state			= RandomBoxEventState.RS_NONE;
	Transform						_transTouchCard				= null;
	public string 					_randomBoxAnimKey 			= "randomcard_Anim2";
	public string 					_randomBoxEffectAnimKey 	= "RandomBoxReward_anim";
	/// <summary>
	/// Seconds CardAction waits before calling OnClose itself, used only when a result viewer is
	/// set.
	/// </summary>
	public float					_autoCloseSec				= 1.5f;

	/// <summary>
	/// RS_START while the box clip plays, RS_ING while reward cards move, RS_END once the close
	/// button is shown.
	/// </summary>
	enum RandomBoxEventState
	{
		RS_NONE ,
		RS_START ,
		RS_ING ,
		RS_END
	}

	void Awake( )
	{
		// Cached before the prefab check so resets can move the touch card even when no viewers
		// are built.
		_transTouchCard = _objectTouchCard.transform;

		if( null == GameUtil.InterfacePrefabs() )
		{
			return;
		}
		
		int count = 0;
		
		for( count = 0; count < (int)ElementType.ET_MAX; ++count )
		{
			if( _stringItemViewerName[ count ] == string.Empty )
			{
				continue;
			}
			
			// Each viewer is parented under _transformCardParent at its origin and stored at its
			// ElementType index for CreateViewer.
			_objectCardViewer[ count ]					= GameUtil.GetPrefabs( "Prefabs/ViewerGUI/" + _stringItemViewerName[ count ] , _transformCardParent );
			_objectCardViewer[ count ].transform.localPosition = new Vector3( 0.0f , 0.0f , 0.0f );
		}
	}

	public void OnClose( )
	{
		if( RandomBoxEventState.RS_END == _state )
		{
			// The auto-close coroutine is started by name, so stopping it by name here keeps it
			// from calling OnClose a second time.
			StopCoroutine( "AutoCloseProcess" );

			if( null != _objectResultViewer && 0 != _goodsList.Count )
			{
				_objectResultViewer.SendMessage( "CloseRandomBoxAndCreateViewer" , _goodsList[ _goodsList.Count - 1 ] );
			}

			if( null != _objectCallWindow )
			{
				_objectCallWindow.SendMessage( "CloseRandomBoxUseWindow" );
			}
			
			gameObject.SetActive( false );																			//리턴 mainWindow
		}
		else if( RandomBoxEventState.RS_START == _state )
		{
			// A close request during the box animation fast-forwards it rather than closing.
			OnSkipProcess( );
		}
	}

	void OnSkipProcess( )
	{
		// At 90 percent or later the skip has already happened or the box is nearly done, so
		// nothing changes.
		if( _randomBoxAnim[ _randomBoxAnimKey ].normalizedTime >= 0.9f )
			return;

		// Jumping to 90 percent of the box clip and 60 percent of the effect clip shortens the
		// wait loop in CardAction.
		_randomBoxAnim[ _randomBoxAnimKey ].normalizedTime		= 0.9f;
		_randomBoxEffectAnim[ _randomBoxEffectAnimKey ].normalizedTime	= 0.6f;
	}

	void OnEnable( )
	{
		BackButtonManager.OpenWindow( gameObject );

		// Starts with the black blocker on and the background off; NewbieCardOpenAction flips
		// this.
		ActiveBackGround( false );																									//카드 활성화 판단 
		// Stopping coroutines and clearing the list before RS_NONE keeps a CardAction left from an
		// earlier opening from changing state.
		StopAllCoroutines( );

		_goodsList.Clear( );
		_state								= RandomBoxEventState.RS_NONE;

		_objectButtonClose.SetActive( false );
	}

	void OnDisable( )
	{
		//타이틀 재시작동안에는 작동 막음 
		if( LoadingManager.IsNotChangeLevel() )
			return;

		// Restores fill, touch card position and viewers so the next opening starts from a full
		// card at the origin.
		_state					= RandomBoxEventState.RS_NONE;

		_cardBackground1.fillAmount				= 1.0f;
		_cardBackground2.fillAmount				= 1.0f;
		_transTouchCard.localPosition			= Vector3.zero;
		StopAllCoroutines( );

		_objectCardFlashing.SetActive( false );																										//카드 번쩍 번쩍 비활성화 
		
		for( int count = 0; count < (int)ElementType.ET_MAX; ++count )
		{
			if( null == _objectCardViewer[ count ] )
			{
				continue;
			}
			
			_objectCardViewer[ count ].SetActive( false );
		}

		// Pairs with OpenWindow in OnEnable; skipped along with the rest when the early return is
		// taken.
		BackButtonManager.CloseWindow( gameObject );
	}

	void SetCallWindow( GameObject _object )
	{
		_objectCallWindow					= _object;
	}

	void SetResultViewer( GameObject _object )
	{
		_objectResultViewer					= _object;
	}

	/// <summary>
	/// Sets up the box without any server request or CardAction; a nonzero item category hides the
	/// window instead.
	/// </summary>
	void UseVirtualRandomBox( ItemInvenBasic _basic )												//☆(install)virtual 랜덤박스 오픈
	{
		if( _basic.GetCategory( ) != 0 )
		{
			gameObject.SetActive( false );
			return;
		}

		_goodsList.Clear( );
		_itemInvenBasic							= _basic;

		SetRandomBox( );
	}

	/// <summary>
	/// Sets up the box, then asks the server to open it; OnRandomBoxOpenComplete starts CardAction
	/// once the request finishes.
	/// </summary>
	void UseRandomBoxItem( uint _invenIndex )														//☆(install)Item용 랜덤박스 오픈
	{
		_state									= RandomBoxEventState.RS_NONE;
		_itemInvenBasic							= ItemInvenManager.GetItemInvenByIndex( _invenIndex );
		// A missing inventory entry or a nonzero category hides the window before any request is
		// made.
		if( _itemInvenBasic == null || _itemInvenBasic.GetCategory( ) != 0 )			//_invenIndex 정보는 User 인벤의   Index( 서버에서 생성 되는 유니크 인덱스 )
		{
			gameObject.SetActive( false );
			return;
		}

		_goodsList.Clear( );

		SetRandomBox( );

		WebServerModule.instance.Request( new ItemInvenRandomBoxUse( _itemInvenBasic , gameObject , new WebRequestBasic.RequestCompleteDelegate( OnRandomBoxOpenComplete ) ) );		//☆(webRequest) 랜덤박스 개봉 요청 
	}

	/// <summary>
	/// The only method here that appends to _goodsList; CardAction plays whatever it holds when it
	/// runs.
	/// </summary>
	void AddResultRandomBox( RandomGoodsBasic _basic )
	{
		_goodsList.Add( _basic );
	}

	void SetRandomBox( )
	{
		_objectRandomBoxEffectAnim.SetActive( false );

		_cardBackground1.fillAmount				= 1.0f;
		_cardBackground2.fillAmount				= 1.0f;
		_transTouchCard.localPosition			= Vector3.zero;
		// The box is looked up by the item's code and handed to the touch card after all viewers
		// are hidden.
		RandomBoxBasic basic					= RandomBoxData.GetRandomBoxBasic( _itemInvenBasic.GetCode( ) );			

		for( int count = 0; count < (int)ElementType.ET_MAX; ++count )
		{
			if( null == _objectCardViewer[ count ] )
			{
				continue;
			}
			
			_objectCardViewer[ count ].SetActive( false );
		}

		_objectTouchCard.SetActive( true );
		_objectTouchCard.SendMessage( "SetRandomBoxBasic" , basic );

	}

	void OnRandomBoxOpenComplete( )
	{
		// Stopping first keeps a repeated completion from running two CardAction coroutines at
		// once.
		StopCoroutine( "CardAction" );
		StartCoroutine( "CardAction" );
	}

	void ActiveBackGround( bool _isBackGroundBack )
	{
		// true shows the background and hides the blocker; false does the reverse.
		_objectBlack.SetActive( !_isBackGroundBack );														//게임진행중 터치 방지 
		_objectBackGround.SetActive( _isBackGroundBack );
	}

	/// <summary>
	/// Shows a single reward with no box animation: every viewer and the touch card are hidden,
	/// then SimpleCardAction displays the item.
	/// </summary>
	void ReciveTargetItemAction( RandomGoodsBasic _basic )													//연출 없는 획득 UI 연출 
	{
		_cardBackground1.fillAmount				= 1.0f;
		_cardBackground2.fillAmount				= 1.0f;

		ActiveBackGround( false );

		_objectRandomBoxEffectAnim.SetActive( false );

		for( int count = 0; count < (int)ElementType.ET_MAX; ++count )
		{
			if( null == _objectCardViewer[ count ] )
			{
				continue;
			}
			
			_objectCardViewer[ count ].SetActive( false );
		}

		_objectTouchCard.SetActive( false );

		StopCoroutine( "SimpleCardAction" );
		StartCoroutine( "SimpleCardAction" , _basic );
	}

	/// <summary>
	/// Reaches RS_END after 0.2 seconds; a close request in the meantime only adjusts the box clip
	/// times through OnSkipProcess.
	/// </summary>
	IEnumerator SimpleCardAction( RandomGoodsBasic _basic )
	{
		_state								= RandomBoxEventState.RS_START;

		Transform viewerTransform			= CreateViewer( _objectCardViewer , _basic );											//생성 
		if( viewerTransform )	viewerTransform.localPosition		= Vector3.zero;

		_objectRandomBoxEffectAnim.SetActive( true );

		_objectCardFlashing.SetActive( true );

		if( viewerTransform )	GameUtil.ReverseZPosByTranform( viewerTransform );

		yield return new WaitForSeconds( 0.2f );

		_state								= RandomBoxEventState.RS_END;

		_objectButtonClose.SetActive( true );
	}

	/// <summary>
	/// Opens the newbie box with a reward list given by the caller, skipping the server request and
	/// starting CardAction at once.
	/// </summary>
	void NewbieCardOpenAction( List<RandomGoodsBasic> _basicList )
	{
		_cardBackground1.fillAmount				= 1.0f;
		_cardBackground2.fillAmount				= 1.0f;

		RandomBoxBasic basic					= RandomBoxData.GetRandomBoxBasic( NewbieContentsData.GetNewbieRandomBoxCode() );

		ActiveBackGround( true );

		_goodsList.Clear( );
		// The window now holds the caller's list itself, so later Clear calls in OnEnable or the
		// Use methods empty that same list.
		_goodsList								= _basicList;

		_objectTouchCard.SetActive( true );
		_objectTouchCard.SendMessage( "SetRandomBoxBasic" , basic );

		for( int count = 0; count < (int)ElementType.ET_MAX; ++count )
		{
			if( null == _objectCardViewer[ count ] )
			{
				continue;
			}
			
			_objectCardViewer[ count ].SetActive( false );
		}
		
		StopCoroutine( "CardAction" );
		StartCoroutine( "CardAction" );
	}

	IEnumerator CardAction( )
	{
		_state								= RandomBoxEventState.RS_START;

		GameUtil.PlayAudio( SoundType.ST_EFFECT , SoundExtendData.Data._randomBoxOpen );

		_objectRandomBoxEffectAnim.SetActive( true );
		_randomBoxAnim.Play( _randomBoxAnimKey );
		_randomBoxEffectAnim.Play( _randomBoxEffectAnimKey );

		// Waits frame by frame for the box clip; OnSkipProcess can shorten this by moving its
		// normalized time.
		while( _randomBoxAnim.isPlaying ) 
		{
			yield return null;
		}

		_state								= RandomBoxEventState.RS_ING;

		Transform viewerTransform			= null;
		float currentTime					= 0.0f;
		float movingSeconds					= 0.1f;
		// Each reward runs two moves: _startPos to _targetPos over 0.25 seconds, then _targetPos
		// to the origin over 0.1 seconds, followed by a 0.5 second pause with flashing on.
		for( int count = 0; count < _goodsList.Count; ++count )
		{
			_objectCardFlashing.SetActive( false );																									//카드 깜빡깜빡 비활성화 
			GameUtil.PlayAudio( SoundType.ST_EFFECT , SoundExtendData.Data._randomBoxCardAction );

			if( SoundManager.instance )
			{
				SoundManager.instance.PlayElementAcquireEffectSound( (ElementType)_goodsList[ count ]._type , _goodsList[ count ]._code , _goodsList[ count ]._count );
			}
			
			currentTime					= 0.0f;																												//start Y 움직임 연출 
			movingSeconds				= 0.25f;

			viewerTransform				= CreateViewer( _objectCardViewer , _goodsList[ count ] );

			// A reward whose data lookup fails gets no viewer and no animation, and the loop goes
			// straight to the next one.
			if( viewerTransform )
			{
				viewerTransform.localPosition				= _startPos;

				while( true )
				{
					currentTime			+= Time.deltaTime;
					
					// Snapping to the exact target once time passes movingSeconds keeps a long
					// frame from overshooting.
					if( currentTime > movingSeconds )
					{
						viewerTransform.localPosition		= _targetPos;
						break;
					}
					else
					{
						float lerpValue		= currentTime / movingSeconds;
						// Linear interpolation: at currentTime 0.1 of 0.25, lerpValue is 0.4, so
						// the card is 40 percent of the way to _targetPos.
						viewerTransform.localPosition		= _startPos - ( _startPos - _targetPos ) * lerpValue;
					}

					yield return null;
				}

				currentTime			= 0.0f;																												//start Y 움직임 연출 
				movingSeconds		= 0.1f;	
				
				while( true )
				{
					currentTime		+= Time.deltaTime;
					
					if( currentTime > movingSeconds )
					{
						viewerTransform.localPosition	= Vector3.zero;
						_objectCardFlashing.SetActive( true );																								//카드 깜빡깜빡 활성화 
						yield return new WaitForSeconds( 0.5f );
						break;
					}
					else
					{
						float lerpValue		= currentTime / movingSeconds;
						// Same interpolation toward Vector3.zero; halfway through the 0.1 seconds
						// the card sits at half of _targetPos.
						viewerTransform.localPosition	= _targetPos - ( _targetPos - Vector3.zero ) * lerpValue;
					}

					yield return null;
				}
			}
		}

		yield return new WaitForSeconds( 0.2f );

		// viewerTransform is the last reward's viewer, so only the final card gets its Z position
		// reversed.
		if( viewerTransform )	GameUtil.ReverseZPosByTranform( viewerTransform );

		// Without a result viewer the window waits for the close button instead of closing itself.
		if( null != _objectResultViewer )
		{
			StartCoroutine( "AutoCloseProcess" );
		}

		_state								= RandomBoxEventState.RS_END;

		_objectButtonClose.SetActive( true );
	}

	IEnumerator AutoCloseProcess( )
	{
		yield return new WaitForSeconds( _autoCloseSec );

		OnClose( );
	}

	/// <summary>
	/// Hides every viewer, then shows and fills the one for the reward's type and returns its
	/// transform; a failed lookup or an unlisted type returns null with all viewers hidden.
	/// </summary>
	Transform CreateViewer( GameObject[] _objectViewer , RandomGoodsBasic _randomGoodsBasic )											//☆(create) 보상 정보창 생성 
	{
		_goodsBasic								= _randomGoodsBasic;			//Multi중에서 오는 값을 받아오기 위해
		
		for( int count = 0; count < (int)ElementType.ET_MAX; ++count )
		{
			if( null == _objectViewer[ count ] )
			{
				continue;
			}
			
			_objectViewer[ count ].SetActive( false );
		}

		switch( (ElementType)_goodsBasic._type )
		{
		case ElementType.ET_RANDOM_BOX:
			{
				RandomBoxBasic randomBoxBasic				= RandomBoxData.GetRandomBoxBasic( _goodsBasic._code );

				if( null == randomBoxBasic )
				{
					GameUtil.Log( "_randomBoxBasic null :" + _goodsBasic._code );
					return null;
				}

				_objectViewer[ (int)ElementType.ET_RANDOM_BOX ].SetActive( true );
				_objectViewer[ (int)ElementType.ET_RANDOM_BOX ].SendMessage( "SetRandomBoxBasic" , randomBoxBasic );

				return _objectViewer[ (int)ElementType.ET_RANDOM_BOX ].transform;
			}

		case ElementType.ET_RESOURCES:
			{
				ResourcesBasic resourcesBasic				= ResourcesData.GetResourcesBasicByCode( _goodsBasic._code );

				if( null == resourcesBasic )
				{
					GameUtil.Log( "_resourcesBasic null :" + _goodsBasic._code );
					return null;
				}

				_objectViewer[ (int)ElementType.ET_RESOURCES ].SetActive( true );
				_objectViewer[ (int)ElementType.ET_RESOURCES ].SendMessage( "SetResourcesBasic" , resourcesBasic );
				_objectViewer[ (int)ElementType.ET_RESOURCES ].SendMessage( "SetItemCount" , _goodsBasic._count );

				return _objectViewer[ (int)ElementType.ET_RESOURCES ].transform;
			}

		case ElementType.ET_CHAR:
			{
				CharBasic charBasic							= CharInfoData.GetCharBasicByCode( _goodsBasic._code );

				if( null == charBasic )
				{
					GameUtil.Log( "_charBasic null :" + _goodsBasic._code );
					return null;
				}

				_objectViewer[ (int)ElementType.ET_CHAR ].SetActive( true );
				_objectViewer[ (int)ElementType.ET_CHAR ].SendMessage( "SetViewerType" , GameUtil.ParseInt( 5 ) );
				_objectViewer[ (int)ElementType.ET_CHAR ].SendMessage( "SetOtherCharBasic" , charBasic );

				return _objectViewer[ (int)ElementType.ET_CHAR ].transform;
			}

		case ElementType.ET_EQUIP:
			{
				EquipmentBasic equipmentBasic						= EquipmentInfoData.GetEquipmentByCode( _goodsBasic._code );

				if( null == equipmentBasic )
				{
					GameUtil.Log( "_equipmentBasic null :" + _goodsBasic._code );
					return null;
				}

				_objectViewer[ (int)ElementType.ET_EQUIP ].SetActive( true );
				_objectViewer[ (int)ElementType.ET_EQUIP ].SendMessage( "SetEquipmentBasic" , equipmentBasic );

				return _objectViewer[ (int)ElementType.ET_EQUIP ].transform;
			}

		case ElementType.ET_COSTUME:
			{
				CostumeBasic costumeBasic							= CostumeData.GetCostumeBasicByCostumeCode( _goodsBasic._code );
                if (costumeBasic == null)
                {
                    GameUtil.Log("_costumeBasic null : " + _goodsBasic._code);
					return null;
                }

				_objectViewer[ (int)ElementType.ET_COSTUME ].SetActive( true );
				_objectViewer[ (int)ElementType.ET_COSTUME ].SendMessage( "SetCharaterImage" , costumeBasic );

				return _objectViewer[ (int)ElementType.ET_COSTUME ].transform;
			}
		case ElementType.ET_SOUL_ITEM:
			{
				SoulItemExtendsData soulItemExtendsData				= new SoulItemExtendsData( _goodsBasic._code );


				if( null == soulItemExtendsData.GetBasic() )
				{
					GameUtil.Log( "mail soulItem null" + _goodsBasic._code );
					return null;
				}

				_objectViewer[ (int)ElementType.ET_SOUL_ITEM ].SetActive( true );
				_objectViewer[ (int)ElementType.ET_SOUL_ITEM ].SendMessage( "SetSoulItemExtendData" , soulItemExtendsData );

				return _objectViewer[ (int)ElementType.ET_SOUL_ITEM ].transform;
			}
		
		// All currency-like types share the ET_CURRENCY viewer, which gets the type and count
		// together.
		case ElementType.ET_DUELSWORD:												//★★★★★★★★★★★★★★★★결투
		case ElementType.ET_GOLD:													//★★★★★★★★★★★★★★★★골드
		case ElementType.ET_JEWELRY:													//★★★★★★★★★★★★★★★★유료재화
		case ElementType.ET_ESCORTSTONE:												//★★★★★★★★★★★★★★★★강화석
		case ElementType.ET_ENERGY:													//★★★★★★★★★★★★★★★★기술에너지
		case ElementType.ET_MOVEMENT:												//★★★★★★★★★★★★★★★★기동력
		case ElementType.ET_MEDAL:													//★★★★★★★★★★★★★★★★훈장
		case ElementType.ET_HONORPOINT:												//★★★★★★★★★★★★★★★★명예점
		case ElementType.ET_ARENASWORD:												//★★★★★★★★★★★★★★★★결투석 (경루기 화폐)
        case ElementType.ET_NEWSTAR_DUELSWORD:
		case ElementType.ET_MONSTER_HORN:
			{
				_objectViewer[ (int)ElementType.ET_CURRENCY ].SetActive( true );
				_objectViewer[ (int)ElementType.ET_CURRENCY ].SendMessage( "SetCurrencyData" , new CurrencyIconData( _goodsBasic._type , _goodsBasic._count ) );

				return _objectViewer[ (int)ElementType.ET_CURRENCY ].transform;
			}


		}

		return null;
	}
}
