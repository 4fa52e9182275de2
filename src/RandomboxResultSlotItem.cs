/*
 * One result slot: Awake builds its icon prefabs, SetSlotItem shows the icon or currency button
 * matching a reward's type, and clicks report this slot's index and reward to the object set by
 * SetEventTrigger, which RandomBoxSlotList sets to itself. SetIndex must come before SetSlotItem,
 * because the index is passed to the icon and used for highlighting. OnDisable and InitSlotItem
 * clear the slot for reuse.
 */
using UnityEngine;

public class RandomboxResultSlotItem : MonoBehaviour
{
	public Transform	_tranform					= null;
	public GameObject	_flashing					= null;
	public GameObject	_flicker					= null;
	public GameObject	_objectLine					= null;
	public GameObject	_objectCurrencyButton		= null;


	/// <summary>
	/// Icons indexed by ElementType value; only CharIcon, EquipIcon and ItemIcon are created, at
	/// the indices whose name is non-empty.
	/// </summary>
	GameObject[]	_objectIcon						= new GameObject[ (int)ElementType.ET_MAX ];
	/// <summary>
	/// Must have exactly ET_MAX entries since the size is given.
	/// </summary>
	string[]		_stringIconName					= new string[ (int)ElementType.ET_MAX ]
	{
		string.Empty ,
		"CharIcon" ,
		"EquipIcon" ,
		string.Empty ,
		string.Empty ,
		string.Empty ,
		"ItemIcon" ,
		string.Empty ,
		string.Empty ,
		string.Empty ,
		string.Empty ,
		string.Empty ,
		string.Empty ,
		string.Empty ,
		string.Empty ,
		string.Empty ,
		string.Empty ,
		string.Empty ,
		string.Empty ,
		string.Empty ,
		string.Empty 
	};
	GameObject		_eventTirgger				= null;
	RandomGoodsBasic _basic						= null;
	int				_insertIndex				= 0;

	void Awake( )
	{
		// Without interface prefabs no icons are built, and later loops skip the null entries.
		if( null == GameUtil.InterfacePrefabs() )
		{
			return;
		}
		
		int count = 0;

		for( count = 0; count < (int)ElementType.ET_MAX; ++count )
		{
			if( _stringIconName[ count ] == string.Empty )
			{
				continue;
			}

			// Icons are parented to _tranform at its origin, scaled to 0.9, and start hidden until
			// SetSlotItem picks one.
			_objectIcon[ count ]					= GameUtil.GetPrefabs( "Prefabs/Icon/" + _stringIconName[ count ] , _tranform );
			_objectIcon[ count ].transform.localPosition = Vector3.zero;
			_objectIcon[ count ].transform.localScale = new Vector3( 0.9f , 0.9f , 1.0f );

			_objectIcon[ count ].SetActive( false );
		}

		_objectCurrencyButton.SetActive( false );
	}

	void SetEventTrigger( GameObject _object )
	{
		_eventTirgger						= _object;
	}

	void SetIndex( int _index )
	{
		_insertIndex						= _index;
	}

	void OnDisable( )
	{
		//타이틀 재시작동안에는 작동 막음 
		if( LoadingManager.IsNotChangeLevel() )
			return;

		_insertIndex						= 0;
		_basic								= null;

		for( int count = 0; count < (int)ElementType.ET_MAX; ++count )
		{
			if( null == _objectIcon[ count ] )
			{
				continue;
			}
			
			_objectIcon[ count ].SetActive( false );
		}

		_flicker.SetActive( false );
		_flashing.SetActive( false );
		_objectLine.SetActive( false );
		_objectCurrencyButton.SetActive( false );
	}

	/// <summary>
	/// Unlike OnDisable, leaves flicker, flashing and the currency button as they are.
	/// </summary>
	void InitSlotItem( )
	{
		_insertIndex						= 0;
		_basic								= null;
		
		for( int count = 0; count < (int)ElementType.ET_MAX; ++count )
		{
			if( null == _objectIcon[ count ] )
			{
				continue;
			}
			
			_objectIcon[ count ].SetActive( false );
		}

		_objectLine.SetActive( false );
	}


	void SetSlotItem( RandomGoodsBasic _goodsBasic )
	{
		// Stored so a later click can send this reward to the trigger.
		_basic						= _goodsBasic;

		for( int count = 0; count < (int)ElementType.ET_MAX; ++count )
		{
			if( null == _objectIcon[ count ] )
			{
				continue;
			}

			_objectIcon[ count ].SetActive( false );
		}

		// flashing turns on for every filled slot, even when no icon ends up shown.
		_flashing.SetActive( true );
		_objectCurrencyButton.SetActive( false );

		switch( (ElementType)_basic._type )
		{
		// A random box reward is drawn on the ItemIcon prefab stored at the ET_RESOURCES index,
		// the same icon resources use.
		case ElementType.ET_RANDOM_BOX:
			{
				RandomBoxBasic randomBoxBasic			= RandomBoxData.GetRandomBoxBasic( _goodsBasic._code );

				if( null == randomBoxBasic )
				{
					// Any failed lookup returns before the final SelectItemIndex, so that slot is
					// not highlighted.
					GameUtil.Log( "_randomBoxBasic null" + _goodsBasic._code );
					return;
				}

				_objectIcon[ (int)ElementType.ET_RESOURCES ].SetActive( true );
				_objectIcon[ (int)ElementType.ET_RESOURCES ].SendMessage( "SetRandomBoxBasic" , randomBoxBasic );
				_objectIcon[ (int)ElementType.ET_RESOURCES ].SendMessage( "SetEventTrigger" , gameObject );
				_objectIcon[ (int)ElementType.ET_RESOURCES ].SendMessage( "SetUniqueIndex" , (uint)_insertIndex );

			}
			break;
		case ElementType.ET_RESOURCES:
			{
				ResourcesBasic resourcesBasic			= ResourcesData.GetResourcesBasicByCode( _goodsBasic._code );

				if( null == resourcesBasic )
				{
					GameUtil.Log( "_resourcesBasic null :" + _goodsBasic._code );
					return;
				}

				_objectIcon[ (int)ElementType.ET_RESOURCES ].SetActive( true );
				_objectIcon[ (int)ElementType.ET_RESOURCES ].SendMessage( "SetResourcesInvenBasic" , resourcesBasic );
				_objectIcon[ (int)ElementType.ET_RESOURCES ].SendMessage( "SetEventTrigger" , gameObject );
				_objectIcon[ (int)ElementType.ET_RESOURCES ].SendMessage( "SetUniqueIndex" , (uint)_insertIndex );
			}
			break;
		case ElementType.ET_CHAR:
			{
				CharBasic charBasic						= CharInfoData.GetCharBasicByCode( _goodsBasic._code );

				if( null == charBasic )
				{
					GameUtil.Log( "_charBasic null :" + _goodsBasic._code );
					return;
				}

				_objectIcon[ (int)ElementType.ET_CHAR ].SetActive( true );
				// Uses the icon of design 0 and an IconLevelData built from 1 and the growth max
				// level.
				_objectIcon[ (int)ElementType.ET_CHAR ].SendMessage( "SetCharPath" , charBasic.GetCharDesignBasic( 0 )._uiIconImageName );
				_objectIcon[ (int)ElementType.ET_CHAR ].SendMessage( "SetStar" , charBasic );
				_objectIcon[ (int)ElementType.ET_CHAR ].SendMessage( "SetCharType" , charBasic._type );
				_objectIcon[ (int)ElementType.ET_CHAR ].SendMessage( "SetEventTrigger" , gameObject );
				_objectIcon[ (int)ElementType.ET_CHAR ].SendMessage( "SetUniqueIndex" , (uint)_insertIndex );
				_objectIcon[ (int)ElementType.ET_CHAR ].SendMessage( "SetLevelByData" , new IconLevelData( 1 , charBasic._growthInfo._maxLevel ) );
			}
			break;
		case ElementType.ET_EQUIP:
			{
				EquipmentBasic equipmentBasic			= EquipmentInfoData.GetEquipmentByCode( _goodsBasic._code );

				if( null == equipmentBasic )
				{
					GameUtil.Log( "_equipmentBasic null :" + _goodsBasic._code );
					return;
				}

				_objectIcon[ (int)ElementType.ET_EQUIP ].SetActive( true );
				_objectIcon[ (int)ElementType.ET_EQUIP ].SendMessage( "SetEquipmentBasic" , equipmentBasic );
				_objectIcon[ (int)ElementType.ET_EQUIP ].SendMessage( "SetEquipmentGrade" );
				_objectIcon[ (int)ElementType.ET_EQUIP ].SendMessage( "SetEventTrigger" , gameObject );
				_objectIcon[ (int)ElementType.ET_EQUIP ].SendMessage( "SetUniqueIndex" , (uint)_insertIndex );
			}
			break;
		case ElementType.ET_COSTUME:					//★★★★★★★★★★★★★★★★ 의상.
			{
				// The character icon is turned on before the lookup, so it stays visible even if
				// no costume is found; with a costume its star, type icon and level are hidden.
				_objectIcon[ (int)ElementType.ET_CHAR ].SetActive( true );

				CostumeBasic costumeBasic				= CostumeData.GetCostumeBasicByCostumeCode( _goodsBasic._code );

				if( null != costumeBasic )
				{
					_objectIcon[ (int)ElementType.ET_CHAR ].SetActive( true );
					_objectIcon[ (int)ElementType.ET_CHAR ].SendMessage( "SetCharPath" , costumeBasic.GetCharDesignBasic()._uiIconImageName );
					_objectIcon[ (int)ElementType.ET_CHAR ].SendMessage( "DisableStar" );
					_objectIcon[ (int)ElementType.ET_CHAR ].SendMessage( "DisableCharTypeIcon" );
					_objectIcon[ (int)ElementType.ET_CHAR ].SendMessage( "DisableLevel" );
				}
			}
			break;

		// Soul items get no icon here, only the flashing effect.
		case ElementType.ET_SOUL_ITEM:
			{
				break;
			}
			
		case ElementType.ET_DUELSWORD:					//★★★★★★★★★★★★★★★★ 결투
		case ElementType.ET_GOLD:						//★★★★★★★★★★★★★★★★ 골드
		case ElementType.ET_JEWELRY:					//★★★★★★★★★★★★★★★★ 유료 재화
		case ElementType.ET_ESCORTSTONE:				//★★★★★★★★★★★★★★★★ 강화석
		case ElementType.ET_ENERGY:						//★★★★★★★★★★★★★★★★ 기술에너지
		case ElementType.ET_MOVEMENT:					//★★★★★★★★★★★★★★★★ 기동력
		case ElementType.ET_MEDAL:						//★★★★★★★★★★★★★★★★ 훈장
		case ElementType.ET_HONORPOINT:					//★★★★★★★★★★★★★★★★ 명예점
		case ElementType.ET_ARENASWORD:					//★★★★★★★★★★★★★★★★ 결투석 ( 겨루기 화폐 )
		case ElementType.ET_NEWSTAR_DUELSWORD:
		case ElementType.ET_MONSTER_HORN:
			{				
				// Currency-like rewards use the separate currency button, which takes the type and
				// count.
				_objectCurrencyButton.SetActive( true );
				_objectCurrencyButton.SendMessage( "SetCurrencyIcon" , new CurrencyIconData( _goodsBasic._type , _goodsBasic._count ) );
			}
			break;
		}

		// Highlights this slot and unselects the rest, so the most recently filled slot ends up
		// selected.
		_eventTirgger.SendMessage( "SelectItemIndex" , _insertIndex );
	}

	/// <summary>
	/// Besides selecting this slot and forwarding its reward, a direct click also turns on the
	/// flicker effect.
	/// </summary>
	public void OnClickResultSlotItem( )
	{
		_eventTirgger.SendMessage( "SelectItemIndex" , _insertIndex );
		_eventTirgger.SendMessage( "SelectItem" , _basic );
		_flicker.SetActive( true );
	}

	/// <summary>
	/// Takes the index as uint, the same type sent with SetUniqueIndex, and casts it back to int
	/// for SelectItemIndex.
	/// </summary>
	void OnSelectTrigger( uint _index )
	{
		_eventTirgger.SendMessage( "SelectItemIndex" , (int)_index );
		_eventTirgger.SendMessage( "SelectItem" , _basic );
	}

	/// <summary>
	/// Called through RandomBoxSlotList.SelectItemIndex; the line object marks the selected slot.
	/// </summary>
	void SelectIcon( )
	{
		_objectLine.SetActive( true );
	}

	void UnSelectIcon( )
	{
		_objectLine.SetActive( false );
	}
}
