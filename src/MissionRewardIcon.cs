/*
 * Shows one mission reward as a child icon. SetRewardIcon hides both icon kinds and picks the item
 * icon prefab for resources and random boxes, or the currency icon prefab for the listed currency
 * types. Each prefab is created at most once and then reused. SetRewardIconItem then sends the
 * reward data to the chosen icon. Clicks that reach OnSelectTrigger are passed to the event target
 * along with the stored properties, so SetEventTrigger must run before a click.
 */
using UnityEngine;

public class MissionRewardIcon : MonoBehaviour {

	private GameObject _objectCurrencyIcon;
	private GameObject _objectItemIcon;

	private GameObject _objectEventTrigger;
	
	private MissionRewardPropeties _properties;

	/// <summary>
	/// Passed to each icon once, when it is created, as its unique index.
	/// </summary>
	private uint _index;

	void SetEventTrigger( GameObject _object ) {
		_objectEventTrigger = _object;
	}

	/// <summary>
	/// Returns null for any type not listed, and SetRewardIcon then logs the type and stops.
	/// </summary>
	GameObject GetRewardIcon( int _type ) {														// 미션 보상 icon 종류 가져옴
		switch( _type ) {
		case (int)ElementType.ET_RANDOM_BOX:
		case (int)ElementType.ET_RESOURCES:
			if( _objectItemIcon == null ) {
				_objectItemIcon = Instantiate( Resources.Load( "Prefabs/Icon/ItemIcon", typeof( GameObject ) ), Vector3.zero, Quaternion.identity ) as GameObject;
				// Created icons report to this object rather than to the row. OnSelectTrigger
				// relays their clicks onward.
				_objectItemIcon.SendMessage( "SetEventTrigger", gameObject );
				_objectItemIcon.SendMessage( "SetUniqueIndex", _index );
			}
			return _objectItemIcon;
		case (int)ElementType.ET_DUELSWORD:
		case (int)ElementType.ET_GOLD:
		case (int)ElementType.ET_JEWELRY:
		case (int)ElementType.ET_ESCORTSTONE:
		case (int)ElementType.ET_ENERGY:
		case (int)ElementType.ET_MOVEMENT:
		case (int)ElementType.ET_MEDAL:
		case (int)ElementType.ET_HONORPOINT:
		case (int)ElementType.ET_ARENASWORD:
		case (int)ElementType.ET_EXP:
		case (int)ElementType.ET_NEWSTAR_DUELSWORD:
		case (int)ElementType.ET_MONSTER_HORN:
			if( _objectCurrencyIcon == null ) {
				_objectCurrencyIcon = Instantiate( Resources.Load( "Prefabs/Icon/CurrencyIcon", typeof( GameObject ) ), Vector3.zero, Quaternion.identity ) as GameObject;
				_objectCurrencyIcon.SendMessage( "SetEventTrigger", gameObject );
				_objectCurrencyIcon.SendMessage( "SetUniqueIndex", _index );
			}
			return _objectCurrencyIcon;
		}
		return null;
	}

	void SetRewardIcon( MissionRewardPropeties _missionRewardProperties ) {						// 보상 icon 세팅해줌
		_properties = _missionRewardProperties;

		// Hiding both icons first means that when a new reward has a different kind, only the
		// matching icon stays visible.
		if( _objectCurrencyIcon != null ) {
			_objectCurrencyIcon.SetActive( false );
		}
		if( _objectItemIcon != null ) {
			_objectItemIcon.SetActive( false );
		}

		GameObject rewardItem = GetRewardIcon( _properties._elementType );														// 보상 icon을 가져옴
		if( rewardItem == null ) {																								// 없으면 끝
			GameUtil.Log( "GetFail Icon MissionRewardIcon SetRewardIcon  Type : " + (ElementType)_properties._elementType );
			return;
		}

		Transform childItem = rewardItem.transform;																				// 보상 icon 세팅
		// Places the chosen icon under this object with unit scale and no offset.
		childItem.parent = transform;
		childItem.localScale = Vector3.one;
		childItem.localPosition = Vector3.zero;

		SetRewardIconItem( rewardItem );
	}

	void SetRewardIconItem( GameObject _objectIcon ) {
		_objectIcon.SetActive( true );
		switch( (ElementType)_properties._elementType ) {
		case ElementType.ET_RESOURCES:
			ResourcesBasic resourceBasic = ResourcesData.GetResourcesBasicByCode( _properties._resourceCode );
			// If no resource or box data matches the code, the icon is activated but no data is
			// sent to it.
			if( resourceBasic != null ) {
				_objectIcon.SendMessage( "SetResourcesInvenBasic", resourceBasic );
				_objectIcon.SendMessage( "SetItemCount", _properties._count );
			}
			break;
		case ElementType.ET_RANDOM_BOX:
			RandomBoxBasic randomBoxBasic = RandomBoxData.GetRandomBoxBasic( _properties._resourceCode );
			if( randomBoxBasic != null ) {
				_objectIcon.SendMessage( "SetRandomBoxBasic", RandomBoxData.GetRandomBoxBasic( _properties._resourceCode ) );
				_objectIcon.SendMessage( "SetItemCount", _properties._count );
			}
			break;
		case ElementType.ET_DUELSWORD:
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
			// For currencies the type and count go into CurrencyIconData, and the count is also
			// sent separately.
			_objectIcon.SendMessage( "SetCurrencyIcon", new CurrencyIconData( _properties._elementType, _properties._count ) );
			_objectIcon.SendMessage( "SetItemCount", _properties._count );
			break;
		}
	}

	/// <summary>
	/// The incoming index is not used; the stored reward properties are what get forwarded.
	/// </summary>
	void OnSelectTrigger( uint _index ) {	// 이벤트 트리거 갱신해주고, 버튼의 클릭이벤트를 부모에게 보냄
		_objectEventTrigger.SendMessage("OnSelectRewardIcon", _properties );
	}
}
