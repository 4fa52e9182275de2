/*
 * Draws a character card with name, stars, type, two equipment slots and three soul item slots, or
 * a reduced world boss card that shows only a boss background and a boss name. Slot icons are made
 * from Resources prefabs on first use, parented under _slotParent, cached per index and reused on
 * later calls. Each icon gets this object as its event trigger and a unique index (0 and 1 for
 * equipment, 2 to 4 for soul items). OnSelectTrigger passes that index on to whatever object
 * SetEventTrigger stored.
 */
using UnityEngine;

public class CharDisplay : MonoBehaviour
{
	public GameObject _objectCharacterViewer;
    public Transform _slotParent;
    public GameObject _objectCharacter;
    public GameObject _objectCharTypeBack;
    public GameObject _objectIllustViewer;
    public GameObject _objectWorldBossName;
    public UILabel _labelName;
    //------------------------------------------------------------
    public UILabel _labelTypeName;
    public UISprite _spriteStar;
    public UISprite _spriteCharTypeIcon;
    public GameObject _objectCombiantionCharIcon;
    public Color[] _colorNormalChar;
    public Color[] _colorAwakeChar;
    public Color[] _colorAwakenCompletChar;
    public Color[] _typeNameColor;
    public string[] _stringTypeName;
    //------------------------------------------------------------
    public Vector3 _scaleSlot;
    public Vector3 _scaleSoulItemSlot;
    public Vector3 _scaleSoulItemBackground;
    public Vector3[] _posSoulItemSlot = new Vector3[3];
    public GameObject[] _objectEquipSlots;
    public GameObject[] _objectSlotEffect = new GameObject[2];
    public Vector3[] _posSlot = new Vector3[2];
    //------------------------------------------------------------
    CharBasic _charBasic;
    /// <summary>
    /// Set by both SetBattleCharData and the world boss variant; SetWorldBossName reads the
    /// character code from it.
    /// </summary>
    BattleCharData _charBattleData;
    GameObject _objectEventTrigger;
    string _iconStarSilver = @"icon_star_silver";
	string _iconStarGold = @"icon_star_gold";
	string _iconStarViolet = @"icon_star_violet";
    string _typeName = @"type";
    /// <summary>
    /// Created lazily by GetSlotIcon; a null entry means the icon for that slot has not been needed
    /// yet.
    /// </summary>
    GameObject[] _objectSlot = new GameObject[2];
    /// <summary>
    /// The same lazy cache for the three soul item icons, filled by GetSoulItemSlotIcon.
    /// </summary>
    GameObject[] _objectSoulItemSlot = new GameObject[3];

    void SetEventTrigger( GameObject _object )
    {
        _objectEventTrigger = _object;
    }

    GameObject GetSlotIcon( int _slotIndex )
    {
        // Only the first call for an index instantiates; later calls return the cached icon, so
        // its position and scale are fixed at creation.
        if ( _objectSlot[ _slotIndex ] == null )
        {
            // Slot 0 sends unique index 0 and slot 1 sends 1; that index comes back through
            // OnSelectTrigger when the icon is selected.
            uint uniqueIndex = 0;
            if ( _slotIndex == 1 )
            {
                uniqueIndex = 1;
            }

            _objectSlot[ _slotIndex ] = Instantiate( Resources.Load( "Prefabs/Icon/EquipIcon", typeof( GameObject ) ), Vector3.zero, Quaternion.identity ) as GameObject;
            Transform slotTransform = _objectSlot[ _slotIndex ].transform;
            slotTransform.parent = _slotParent;
            slotTransform.localPosition = _posSlot[ _slotIndex ];
            slotTransform.localScale = _scaleSlot;
            _objectSlot[ _slotIndex ].SendMessage( "SetEventTrigger", this.gameObject );
            _objectSlot[ _slotIndex ].SendMessage( "SetUniqueIndex", uniqueIndex );
            // The new icon starts hidden; SetSlot shows it only when the slot holds equipment
            // found in the data.
            _objectSlot[ _slotIndex ].SetActive( false );

            // When the viewer fades recursively, the new child is registered with it so it fades
            // with the rest of the card.
            if ( _objectCharacterViewer.GetComponent<FadeEffectRecursive>() != null )
            {
                _objectCharacterViewer.SendMessage( @"GetAllChilds", slotTransform );
            }
        }
        return _objectSlot[ _slotIndex ];
    }

    GameObject GetSoulItemSlotIcon( int _slotIndex )
    {
        if ( _objectSoulItemSlot[ _slotIndex ] == null )
        {
            // Soul item slots 0, 1 and 2 get unique indices 2, 3 and 4, continuing after the two
            // equipment indices.
            uint uniqueIndex = 2;
            if ( _slotIndex == 1 )
            {
                uniqueIndex = 3;
            }
            else if ( _slotIndex == 2 )
            {
                uniqueIndex = 4;
            }

            _objectSoulItemSlot[ _slotIndex ] = Instantiate( Resources.Load( "Prefabs/Icon/SoulItemIcon", typeof( GameObject ) ), Vector3.zero, Quaternion.identity ) as GameObject;
            Transform slotTransform = _objectSoulItemSlot[ _slotIndex ].transform;
            slotTransform.parent = _slotParent;
            slotTransform.localPosition = _posSoulItemSlot[ _slotIndex ];
            slotTransform.localScale = _scaleSoulItemSlot;
            _objectSoulItemSlot[ _slotIndex ].SendMessage( "SetEventTrigger", this.gameObject );
            _objectSoulItemSlot[ _slotIndex ].SendMessage( "SetUniqueIndex", uniqueIndex );
            // The creation scale is sent here, but SetSoulItemSlot sends _scaleSoulItemBackground
            // with the same message on every update.
            _objectSoulItemSlot[ _slotIndex ].SendMessage( "SetBackGoundSacle", _scaleSoulItemSlot );
            _objectSoulItemSlot[ _slotIndex ].SetActive( false );                      

            if ( _objectCharacterViewer.GetComponent<FadeEffectRecursive>() != null ) 
            {                
                _objectCharacterViewer.SendMessage( @"GetAllChilds", slotTransform );
            }
        }
        return _objectSoulItemSlot[ _slotIndex ];
    }

    //------------------------------------------------------------
    // 캐릭터 정보에 종속 정도를 보여주기 전에
    // 이 오브젝트가 꺼졌을때 초기화할 수 있도록 구조문 변경
    //------------------------------------------------------------
    void OnDisable()
    {
        // With the trigger cleared, OnSelectTrigger drops selections until SetEventTrigger is
        // called again.
        _objectWorldBossName.SetActive( false );
        _objectEventTrigger = null;
        CloseCheckTooltip();
    }

    void SetBattleCharData( BattleCharData _charData )
    {
        CloseCheckTooltip();

        // Equipment icons are hidden before the slots are set, because SetSlot returns early for
        // an empty code and would leave the previous character's icon showing. _objectEquipSlots
        // needs at least two entries.
        for ( int i = 0; i < 2; i++ )
        {
            _objectEquipSlots[ i ].SetActive( true );

            if ( _objectSlot[ i ] == null )
            {
                continue;
            }
            _objectSlot[ i ].SetActive( false );
        }

        // Only soul item icons that already exist are shown here; the three SetSoulItemSlot calls
        // below create any missing ones.
        for ( int i = 0; i < 3; i++ )
        {
            if ( _objectSoulItemSlot[ i ] == null )
            {
                continue;
            }
            _objectSoulItemSlot[ i ].SetActive( true );
        }

        _charBattleData = _charData;
        _charBasic = _charBattleData.GetChar();

        _objectCharacter.SetActive( true );
        _objectCharacter.SendMessage( "ChangeSpriteByPath", _charBattleData.GetCharDesignBasic()._uiCardImageName );
		_objectCharacter.SendMessage( "MakePixelPerfect" );
        _objectCharTypeBack.SendMessage( "ChangeSpriteByPath", @"GUI2*bg2_kingdom" + _charBasic._type.ToString() );
        _spriteCharTypeIcon.enabled = true;
        _spriteCharTypeIcon.spriteName = _typeName + _charBasic._type.ToString();
        _labelTypeName.enabled = true;
        // Types are 1-based: type 3 reads index 2 of both _stringTypeName and _typeNameColor.
        _labelTypeName.text = _stringTypeName[ _charBasic._type - 1 ];
        _labelTypeName.effectColor = _typeNameColor[ _charBasic._type - 1 ];
        _objectCombiantionCharIcon.SetActive( _charBasic.IsCombinationChar() );

        SetName();
        SetStar();
        // An equipment code of 0 leaves its slot empty, while every soul item slot is filled,
        // either with the item or with an empty icon.
        SetSlot( 0, _charBattleData.GetSlot1() );
        SetSlot( 1, _charBattleData.GetSlot2() );
        SetSoulItemSlot( 0, _charBattleData.GetSoulItem1() );
        SetSoulItemSlot( 1, _charBattleData.GetSoulItem2() );
        SetSoulItemSlot( 2, _charBattleData.GetSoulItem3() );
    }

    void SetWorldBossBattleCharData( BattleCharData _charData )
    {
        CloseCheckTooltip();

        for ( int i = 0; i < 2; i++ )
        {
            _objectEquipSlots[ i ].SetActive( false );

            if ( _objectSlot[ i ] == null )
            {
                continue;
            }
            _objectSlot[ i ].SetActive( false );
        }

        for ( int i = 0; i < 3; i++ )
        {
            if ( _objectSoulItemSlot[ i ] == null )
            {
                continue;
            }
            _objectSoulItemSlot[ i ].SetActive( false );
        }

        _charBattleData = _charData;
        _charBasic = _charBattleData.GetChar();

        // The world boss card hides the character image and uses the boss card image as its
        // background instead.
        _objectCharacter.SetActive( false );

        WorldBossBasic _worldBossBasic = WorldBossData.GetWorldBossBasicByCharCode( _charData.GetChar()._code );
        // Without boss data for this code, the background keeps whatever sprite it showed before.
        if( _worldBossBasic != null )
        {
            _objectCharTypeBack.SendMessage( "ChangeSpriteByPath", _worldBossBasic._bossCardImagePath );
        }

        _labelTypeName.enabled = false;
        _spriteCharTypeIcon.enabled = false;
        _objectCombiantionCharIcon.SetActive( false );
        SetWorldBossName();
    }

    void SetName()
    {
        _objectWorldBossName.SetActive( false );
        // Re-enabled here because SetWorldBossName disables it, and the boss name object is hidden
        // again above.
        _labelName.enabled = true;
        if(_charBasic._growType == (int)E_CHAR_GROWTH_TYPE.CGT_VIOLET)
        {
            // The star count indexes the color array from 1: a 4-star character reads index 3.
            _labelName.color = _colorAwakenCompletChar[ _charBasic._star - 1 ];
        }
        else if( _charBasic._growType > 0 )
        {
            _labelName.color = _colorAwakeChar[ _charBasic._star - 1 ];
        }
        else
        {
            _labelName.color = _colorNormalChar[ _charBasic._star - 1 ];
        }
        _labelName.text = _charBasic._fullName;
    }

    void SetWorldBossName()
    {
        _labelName.enabled = false;
        _spriteStar.enabled = false;

        // This local lookup by code hides the field of the same name, so the field keeps the value
        // set by the caller; the boss name uses this lookup's _name, not _fullName.
        CharBasic _charBasic = CharInfoData.GetCharBasicByCode( _charBattleData.GetChar()._code );
        if( _charBasic != null)
        {
            _objectWorldBossName.SetActive( true );
            _objectWorldBossName.SendMessage( "SetText", _charBasic._name );
        }
    }

    void SetStar()
    {
        string _iconFolder = string.Empty;
        // Violet takes the violet prefix, the able and complete growth types take the gold one,
        // and any other value takes silver; 3 stars on silver gives "icon_star_silver3".
        if( _charBasic._growType == (int)E_CHAR_GROWTH_TYPE.CGT_VIOLET )
        {
            _iconFolder = _iconStarViolet;
        }
        else if ( _charBasic._growType == (int)E_CHAR_GROWTH_TYPE.CGT_ABLE || _charBasic._growType == (int)E_CHAR_GROWTH_TYPE.CGT_COMPLETE )
        {
            _iconFolder = _iconStarGold;
        }
        else
        {
            _iconFolder = _iconStarSilver;
        }
        // Enabled here because SetWorldBossName disables the star sprite.
        _spriteStar.enabled = true;
        _spriteStar.spriteName = _iconFolder + _charBasic._star;
        _spriteStar.MakePixelPerfect();
    }

    void SetSlot( int _slotType, int _code )
    {
        // The slot effect is hidden on every call, whether or not the slot holds equipment.
        _objectSlotEffect[ _slotType ].SetActive( false );
        if ( _code == 0 )
        {
            return;
        }

        EquipmentBasic _equipmentBasic = EquipmentInfoData.GetEquipmentByCode( _code );
        if ( _equipmentBasic != null )
        {
            // The icon is created only once an equipment entry is found, so a code with no data
            // leaves the slot with no visible icon.
            GameObject _objectSlot = GetSlotIcon( _slotType );
            if ( _objectSlot != null )
            {               
                _objectSlot.SetActive( true );
                _objectSlot.SendMessage( "SetEquipmentBasic", _equipmentBasic );
                _objectSlot.SendMessage( "IsActiveStar", false );
            }
        }
    }

    void SetSoulItemSlot( int _slotType, SoulItemExtendsData _data )
    {
        GameObject _objectSlot = GetSoulItemSlotIcon( _slotType );
        if ( _objectSlot != null )
        {
            _objectSlot.SetActive( true );
            // _data itself must not be null; only its basic entry may be missing.
            if ( _data.GetBasic() != null )
            {
                _objectSlot.SendMessage( "SetSoulItemExtendsData", _data );
            }
            else
            {
                // The empty icon gets the 1-based slot number, so slot 0 sends 1.
                _objectSlot.SendMessage( "SetEmptyIcon", _slotType + 1 );
            }
            _objectSlot.SendMessage( "SetBackGoundSacle", _scaleSoulItemBackground );
        }
    }

    void OnSelectTrigger( uint _index )
    {
        // Icons report here because they were given this object as their trigger; the index is
        // forwarded only while a trigger object is set.
        if ( _objectEventTrigger != null )
        {
            _objectEventTrigger.SendMessage( "OnSelectTrigger", _index );
        }
    }

    void CloseCheckTooltip()
    {
        // Skipped when no FindObjectManager instance exists.
        if ( FindObjectManager.instance != null )
        {
            FindObjectManager.instance.CloseEquipTooltip();
        }
    }
}
