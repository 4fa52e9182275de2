/*
 * Shows a single mission reward as an icon, with the icon prefab chosen by the reward's element
 * type. CreateIcon hides every existing icon and creates, only once, the prefab for the slot the
 * type uses. Several types share slots: costumes use the character slot, random boxes use the
 * resources slot, and a group of currency-like types use the gold slot. SetMissionRewardItme
 * stores the reward, calls CreateIcon, then shows the slot and configures it through SendMessage
 * with data looked up by resource code. OnSelectTrigger opens a viewer for the stored reward.
 */
using UnityEngine;

public class QuestRewardItem : MonoBehaviour {
	
	/// <summary>
	/// Read only while SetMissionRewardItme configures the icon, so SetButtonEnable must be called
	/// before it to take effect.
	/// </summary>
	bool					_buttonEnable										=   false;
	MissionRewardPropeties	_missionRewardProperties							= default;
	/// <summary>
	/// Indexed by (int)ElementType, with one slot per entry of _stringIconName. CreateIcon fills
	/// only the ET_CHAR, ET_EQUIP, ET_RESOURCES and ET_GOLD slots.
	/// </summary>
	GameObject[]			_objectIcon											= new GameObject[21];
	/// <summary>
	/// Prefab names under Prefabs/Icon/, indexed by element type. Only the named entries are ever
	/// loaded.
	/// </summary>
	string[]				_stringIconName										= new string[] {
		"",
		"CharIcon",			// ET_CHAR
		"EquipIcon",		// ET_EQUIP
		"",
		"",
		"",
		"ItemIcon",			// ET_RESOURCES
		"CurrencyIcon",		// ET_GOLD
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		"",
		""
	};
	
	void CreateIcon( MissionRewardPropeties _basic )
	{
		// Hides every icon first so a reused item shows only the new reward's icon.
		for( int i = 0 ; i < _objectIcon.Length; ++i )
		{
			if( _objectIcon[ i ] == null ) continue;
			_objectIcon[ i ].SetActive(false);
		}
		// A type not listed here creates nothing, and SetMissionRewardItme shows nothing for it
		// either, so every icon stays hidden.
		switch( (ElementType)( _basic._elementType ) )
		{
		case ElementType.ET_CHAR:
		case ElementType.ET_COSTUME:
			// Created once and kept hidden until SetMissionRewardItme shows it.
			if( _objectIcon[(int)ElementType.ET_CHAR] == null )
			{
				_objectIcon[(int)ElementType.ET_CHAR] = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_CHAR], typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
				_objectIcon[(int)ElementType.ET_CHAR].transform.parent 				= transform;
				_objectIcon[(int)ElementType.ET_CHAR].transform.localPosition 		= Vector3.zero;
				_objectIcon[(int)ElementType.ET_CHAR].transform.localScale 			= Vector3.one;
				_objectIcon[(int)ElementType.ET_CHAR].SetActive(false);
			}
			break;
		case ElementType.ET_EQUIP:
			if( _objectIcon[(int)ElementType.ET_EQUIP] == null )
			{
				_objectIcon[(int)ElementType.ET_EQUIP] = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_EQUIP], typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
				_objectIcon[(int)ElementType.ET_EQUIP].transform.parent 				= transform;
				_objectIcon[(int)ElementType.ET_EQUIP].transform.localPosition 			= Vector3.zero;
				_objectIcon[(int)ElementType.ET_EQUIP].transform.localScale 			= Vector3.one;
				_objectIcon[(int)ElementType.ET_EQUIP].SetActive(false);
			}
			break;
		case ElementType.ET_RESOURCES:
		case ElementType.ET_RANDOM_BOX:
			if( _objectIcon[(int)ElementType.ET_RESOURCES] == null )
			{
				_objectIcon[(int)ElementType.ET_RESOURCES] = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_RESOURCES], typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
				_objectIcon[(int)ElementType.ET_RESOURCES].transform.parent 			= transform;
				_objectIcon[(int)ElementType.ET_RESOURCES].transform.localPosition 		= Vector3.zero;
				_objectIcon[(int)ElementType.ET_RESOURCES].transform.localScale 		= Vector3.one;
				_objectIcon[(int)ElementType.ET_RESOURCES].SetActive(false);
			}
			break;
		case ElementType.ET_GOLD:
		case ElementType.ET_JEWELRY:
		case ElementType.ET_ESCORTSTONE:
		case ElementType.ET_ENERGY:
		case ElementType.ET_MOVEMENT:
		case ElementType.ET_MEDAL:
		case ElementType.ET_HONORPOINT:
		case ElementType.ET_ARENASWORD:
		case ElementType.ET_EXP:
		case ElementType.ET_DUELSWORD:
		case ElementType.ET_NEWSTAR_DUELSWORD:
		case ElementType.ET_MONSTER_HORN:
			// All these currency-like types share one prefab; SetMissionRewardItme passes the
			// actual type in CurrencyIconData.
			if( _objectIcon[(int)ElementType.ET_GOLD] == null )
			{
				_objectIcon[(int)ElementType.ET_GOLD] = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_GOLD], typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
				_objectIcon[(int)ElementType.ET_GOLD].transform.parent 					= transform;
				_objectIcon[(int)ElementType.ET_GOLD].transform.localPosition 			= Vector3.zero;
				_objectIcon[(int)ElementType.ET_GOLD].transform.localScale 				= Vector3.one;
				_objectIcon[(int)ElementType.ET_GOLD].SetActive(false);
			}
			break;
		}
		
	}

	void SetButtonEnable( bool _enable )
	{
		_buttonEnable = _enable;
	}

	void SetMissionRewardItme( MissionRewardPropeties _basic )
	{
		_missionRewardProperties = _basic;
		
		CreateIcon( _missionRewardProperties );

		// For each type the base data is looked up by _resourceCode. Equipment, resource and
		// random box icons stay hidden when that lookup returns null.
		switch( (ElementType)( _missionRewardProperties._elementType ) )
		{
		case ElementType.ET_CHAR:
			_objectIcon[(int)ElementType.ET_CHAR].SetActive(true);
			CharBasic charBasic = CharInfoData.GetCharBasicByCode( _missionRewardProperties._resourceCode );
			if( charBasic != null )
			{
				_objectIcon[(int)ElementType.ET_CHAR].SendMessage( "SetCharPath", charBasic.GetCharDesignBasic(0)._uiIconImageName);
				_objectIcon[(int)ElementType.ET_CHAR].SendMessage( "SetStar", charBasic );
				_objectIcon[(int)ElementType.ET_CHAR].SendMessage( "SetCharType" , charBasic._type );
				_objectIcon[(int)ElementType.ET_CHAR].SendMessage( "SetEventTrigger", gameObject);
				_objectIcon[(int)ElementType.ET_CHAR].SendMessage( "OnColliderEnabled", _buttonEnable);
				// The level shown runs from 1 up to the character's max growth level.
				_objectIcon[(int)ElementType.ET_CHAR].SendMessage("SetLevelByData", new IconLevelData(1, charBasic._growthInfo._maxLevel));
			}
			break;
		case ElementType.ET_EQUIP:
			EquipmentBasic equipmentBasic = EquipmentInfoData.GetEquipmentByCode( _missionRewardProperties._resourceCode );
			if( equipmentBasic != null )
			{
				_objectIcon[(int)ElementType.ET_EQUIP].SetActive(true);
				_objectIcon[(int)ElementType.ET_EQUIP].SendMessage( "SetEquipmentBasic", equipmentBasic );
				_objectIcon[(int)ElementType.ET_EQUIP].SendMessage( "SetEquipmentGrade" );
				_objectIcon[(int)ElementType.ET_EQUIP].SendMessage( "SetEventTrigger", gameObject);
				_objectIcon[(int)ElementType.ET_EQUIP].SendMessage( "OnColliderEnabled", _buttonEnable);
			}
			break;
		case ElementType.ET_RESOURCES:
			ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode( _missionRewardProperties._resourceCode );
			if( resourcesBasic != null )
			{
				_objectIcon[(int)ElementType.ET_RESOURCES].SetActive(true);
				_objectIcon[(int)ElementType.ET_RESOURCES].SendMessage( "SetResourcesInvenBasic", resourcesBasic );
				_objectIcon[(int)ElementType.ET_RESOURCES].SendMessage( "OnColliderEnabled", _buttonEnable);
				_objectIcon[(int)ElementType.ET_RESOURCES].SendMessage( "SetEventTrigger", gameObject);
				// The count is sent only when it is above 1, so a single item shows no count.
				if( _missionRewardProperties._count > 1 )
				{
					_objectIcon[(int)ElementType.ET_RESOURCES].SendMessage( "SetItemCount", _missionRewardProperties._count );
				}
			}
			break;
		case ElementType.ET_RANDOM_BOX:
			RandomBoxBasic randomBoxBasic = RandomBoxData.GetRandomBoxBasic( _missionRewardProperties._resourceCode );
			if( randomBoxBasic != null )
			{
				_objectIcon[(int)ElementType.ET_RESOURCES].SetActive(true);
				_objectIcon[(int)ElementType.ET_RESOURCES].SendMessage( "SetRandomBoxBasic", randomBoxBasic );
				_objectIcon[(int)ElementType.ET_RESOURCES].SendMessage( "OnColliderEnabled", _buttonEnable);
				_objectIcon[(int)ElementType.ET_RESOURCES].SendMessage( "SetEventTrigger", gameObject);
				if( _missionRewardProperties._count > 1 )
				{
					_objectIcon[(int)ElementType.ET_RESOURCES].SendMessage( "SetItemCount", _missionRewardProperties._count );
				}
			}
			break;


		case ElementType.ET_GOLD:
		case ElementType.ET_JEWELRY:
		case ElementType.ET_ESCORTSTONE:
		case ElementType.ET_ENERGY:
		case ElementType.ET_MOVEMENT:
		case ElementType.ET_MEDAL:
		case ElementType.ET_HONORPOINT:
		case ElementType.ET_ARENASWORD:
		case ElementType.ET_EXP:
		case ElementType.ET_DUELSWORD:
		case ElementType.ET_NEWSTAR_DUELSWORD:
		case ElementType.ET_MONSTER_HORN:
			_objectIcon[(int)ElementType.ET_GOLD].SetActive(true);
			// The currency type and count go in together through CurrencyIconData.
			_objectIcon[(int)ElementType.ET_GOLD].SendMessage( "SetCurrencyIcon", new CurrencyIconData( _missionRewardProperties._elementType, _missionRewardProperties._count ) );	
			_objectIcon[(int)ElementType.ET_GOLD].SendMessage( "SetEventTrigger", gameObject);
			_objectIcon[(int)ElementType.ET_GOLD].SendMessage( "OnColliderEnabled", _buttonEnable );	
			if( _missionRewardProperties._count > 1 )
			{
				_objectIcon[(int)ElementType.ET_GOLD].SendMessage( "SetItemCount", _missionRewardProperties._count );
			}
			break;
		// Costumes use the character slot, which CreateIcon makes for this type.
		case ElementType.ET_COSTUME:
			_objectIcon[(int)ElementType.ET_CHAR].SetActive(true);
			CostumeBasic costumeBasic = CostumeData.GetCostumeBasicByCostumeCode( _missionRewardProperties._resourceCode );
			if( costumeBasic != null )
			{
				_objectIcon[(int)ElementType.ET_CHAR].SetActive(true);
				_objectIcon[(int)ElementType.ET_CHAR].SendMessage( "SetCharPath", costumeBasic.GetCharDesignBasic()._uiIconImageName);
				// The character prefab is reused, with its star, type icon and level hidden.
				_objectIcon[(int)ElementType.ET_CHAR].SendMessage( "DisableStar" );
				_objectIcon[(int)ElementType.ET_CHAR].SendMessage( "DisableCharTypeIcon" );
                _objectIcon[(int)ElementType.ET_CHAR].SendMessage( "DisableLevel" );
				_objectIcon[(int)ElementType.ET_CHAR].SendMessage( "OnColliderEnabled", _buttonEnable);
			}
			break;
		}
	}

	void OnSelectTrigger()
	{
		if( FindObjectManager.instance != null )
		{
			// Opens the viewer with the reward's type, code and count. Nothing happens when
			// FindObjectManager has no instance.
			FindObjectManager.instance.SetViewer(new ViewerCardInfo( _missionRewardProperties._elementType, _missionRewardProperties._resourceCode, _missionRewardProperties._count, 0, 0, null, null, "OnCompleteClose", false, 0));		
		}
	}
}
