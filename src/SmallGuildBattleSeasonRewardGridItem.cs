/*
 * Draws one row of the guild battle season reward table: a rank label, a highlight for the
 * player's current reward tier and a row of reward icons. The list sends CurrentBasicIndex and
 * then SetGuildBattleSeasonRewardBasic. The second message hides every pooled icon, builds the
 * rank text and places one icon per reward, each taken from a pool keyed by element type. Each
 * icon is tagged with its position in the reward list, so a click returns through OnSelectTrigger
 * to that reward and opens the item viewer.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class SmallGuildBattleSeasonRewardGridItem : MonoBehaviour 
{
    public GameObject _objectSelected;
    public UILabel    _labelRankValue;

    /// <summary>
    /// The list sets this before each row fill, and the row compares it with its own _index to
    /// decide whether to show the highlight.
    /// </summary>
    private int _currentBasicIndex;
    public Vector3  _iconScale;

    private GuildBattleRewardBasic      _basic;
    private StringBuilder               _sb   = new StringBuilder();

    /// <summary>
    /// The last icon sits at _startPosx, and each earlier icon steps left by _distancex.
    /// </summary>
    public float _startPosx = 265f;
    public float _distancex = 65f;

    /// <summary>
    /// Indexed by the element type's integer value. An empty entry means no pooled prefab exists
    /// for that type; entries 1, 2, 5 and 7 name the prefabs that GetIcon loads.
    /// </summary>
    private string[] _stringIconName = 
    {
        string.Empty, // ET_NONE,
        "CharIcon",   // ET_CHAR,
        "EquipIcon",  // ET_EQUIP
        string.Empty, // 
        string.Empty, //
        "ItemIcon",   // ET_RANDOM_BOX = 5, ET_RESOURCES,
        string.Empty, // ET_COSTUME,
        "CurrencyIcon",// ET_DUELSWORD
        string.Empty,  // ET_GOLD
        string.Empty,  // ET_JEWELRY
        string.Empty,  // ET_ESCORTSTONE
        string.Empty,  // ET_ENERGY
        string.Empty,  // ET_MOVEMENT
        string.Empty,  // ET_MEDAL
        string.Empty,  // ET_HONORPOINT
        string.Empty,  // ET_ARENASWORD
        string.Empty,  // ET_EXP
        string.Empty,  // ET_NEWSTAR_DUELSWORD
        string.Empty,  // ET_MONSTER_HORN
        string.Empty,  // 
        string.Empty,  // ET_END
    };

    /// <summary>
    /// Pools of icons keyed by the type passed to GetIcon. Icons are never destroyed; InitIcon
    /// hides them and later fills reuse them.
    /// </summary>
    private Dictionary<int, List<GameObject>> _objectIconListDic = new Dictionary<int, List<GameObject>>();

    /// <summary>
    /// Costume icons use the CharIcon prefab but are kept apart from the character pool.
    /// </summary>
    private List<GameObject> _costumeIconList = new List<GameObject>();

    private void InitIcon()
    {
        // Hiding every pooled icon marks them all as free, so the next fill reuses them instead of
        // creating more.
        foreach( List<GameObject> objectIconList in _objectIconListDic.Values )
        {
            for( int i = 0 , max = objectIconList.Count ; i < max; ++i )
            {
                objectIconList[i].SetActive( false );
            }
        }

        for( int i = 0 , max = _costumeIconList.Count ; i < max; ++i )
        {
            _costumeIconList[i].SetActive( false );
        }
    }

    private GameObject GetIcon( int _type )
    {
        GameObject objectIcon = null;
        // A type seen for the first time gets an empty pool.
        if( false == _objectIconListDic.ContainsKey( _type ) )
        {
            _objectIconListDic.Add( _type , new List<GameObject>() );
        }

        List<GameObject> objectIconList = _objectIconListDic[ _type ];
        // Any inactive icon counts as free. When several are free, the loop keeps the last one it
        // finds.
        for( int i = 0 , max = objectIconList.Count ; i < max ; ++i )
        {
            if( false == objectIconList[ i ].activeSelf )
            {
                objectIcon = objectIconList[ i ];
            }
        }

        if( null == objectIcon )
        {
            // A new icon is created from the prefab named for the type and added to its pool. The
            // pool grows only when all of its icons are in use.
            if(_stringIconName[ _type ] != null && string.IsNullOrEmpty( _stringIconName[ _type ] ) == false )
            {
                objectIcon = UnityEngine.Object.Instantiate( Resources.Load( "Prefabs/Icon/" + _stringIconName[ _type ] , typeof( GameObject ) ) as GameObject , Vector3.zero , Quaternion.identity ) as GameObject;
                objectIconList.Add( objectIcon );
            }
        }

        // Activating the icon marks it as taken, so a second call for the same type during one
        // fill picks a different icon.
        objectIcon.SetActive( true );

        return objectIcon;
    }

    private GameObject CreateIcon( RandomGoodsBasic _goods )
    {
        GameObject objectIcon = null;

        // The goods type chooses both the pool and the messages that fill the icon. A type that
        // matches no case returns null, and SetRewardIconTransform skips it.
        switch( (ElementType)_goods._type )
        {
            case ElementType.ET_CHAR:
                {
                    objectIcon = GetIcon( (int)ElementType.ET_CHAR );
                    CharBasic charBasic = CharInfoData.GetCharBasicByCode( _goods._code );
                    // The character icon uses the first design's image. The goods count is shown
                    // as the level, raised to at least 1, against the character's max level.
                    objectIcon.SendMessage("SetCharPath", charBasic.GetCharDesignBasic( 0 )._uiIconImageName);
                    objectIcon.SendMessage("SetStar", charBasic);
                    objectIcon.SendMessage("SetCharType", charBasic._type );
                    objectIcon.SendMessage("SetLevelByData", new IconLevelData( Mathf.Max(1, _goods._count) , charBasic._growthInfo._maxLevel));
                    objectIcon.SendMessage("SetEventTrigger", this.gameObject);
                }
                break;
            case ElementType.ET_EQUIP:
                {
                    objectIcon = GetIcon( (int)ElementType.ET_EQUIP );
                    EquipmentBasic equipmentBasic = EquipmentInfoData.GetEquipmentByCode( _goods._code );
                    if( null != equipmentBasic )
                    {
                        objectIcon.SendMessage("SetEquipmentBasic", equipmentBasic);
                        objectIcon.SendMessage("SetEquipmentGrade");
                        objectIcon.SendMessage("SetEventTrigger", this.gameObject);
                    }
                }
                break;
            case ElementType.ET_RANDOM_BOX:
            case ElementType.ET_RESOURCES:
                {
                    // Random boxes and resources share the ItemIcon pool, and the actual type then
                    // decides which data is sent.
                    objectIcon = GetIcon( (int)ElementType.ET_RANDOM_BOX );
                    if( _goods._type == (int)ElementType.ET_RANDOM_BOX )
                    {
                        RandomBoxBasic randomBox = RandomBoxData.GetRandomBoxBasic( _goods._code );
                        if( null != randomBox )
                        {
                            objectIcon.SendMessage("SetRandomBoxBasic", randomBox);
                            objectIcon.SendMessage("SetEventTrigger", this.gameObject);
                        }
                    }
                    else
                    {
                        ResourcesBasic resourcesInvenBasic = ResourcesData.GetResourcesBasicByCode( _goods._code );
                        if( null != resourcesInvenBasic )
                        {
                            objectIcon.SendMessage("SetResourcesInvenBasic", resourcesInvenBasic);
                            objectIcon.SendMessage("SetItemCount", _goods._count );
                            objectIcon.SendMessage("SetEventTrigger", this.gameObject);
                        }
                    }
                }
                break;
            case ElementType.ET_COSTUME:
                {
                    CostumeBasic costumeBasic = CostumeData.GetCostumeBasicByCostumeCode( _goods._code );
                    if( null != costumeBasic )
                    {
                        // Costume icons use their own CharIcon pool, which InitIcon also hides.
                        objectIcon = _costumeIconList.Find( icon => false == icon.activeSelf );
                        if( null == objectIcon )
                        {
                            objectIcon = UnityEngine.Object.Instantiate( Resources.Load( "Prefabs/Icon/" + _stringIconName[ (int)ElementType.ET_CHAR ] , typeof( GameObject ) ) as GameObject , Vector3.zero , Quaternion.identity ) as GameObject;
                            _costumeIconList.Add( objectIcon );
                        }
                        objectIcon.SetActive( true );
                        objectIcon.SendMessage("SetCharPath", costumeBasic.GetCharDesignBasic()._uiIconImageName);
                        objectIcon.SendMessage("DisableStar");
                        objectIcon.SendMessage("DisableCharTypeIcon");
                        objectIcon.SendMessage("DisableLevel");
                        objectIcon.SendMessage("OnColliderEnabled", false);
                    }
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
                {
                    // Pool 7 is the CurrencyIcon entry of the prefab table and is shared by all
                    // the currency-like types above. The count is sent both inside the currency
                    // data and as the item count.
                    objectIcon = GetIcon( 7 );
                    objectIcon.SendMessage("SetCurrencyIcon", new CurrencyIconData( _goods._type , _goods._count ) );
                    objectIcon.SendMessage("SetItemCount", _goods._count );
                    objectIcon.SendMessage("SetEventTrigger", this.gameObject);
                }
                break;
        }

        return objectIcon;
    }

    #region Receiver

    private void CurrentBasicIndex( int _index )
    {
        _currentBasicIndex = _index;
    }

    private void SetGuildBattleSeasonRewardBasic( GuildBattleRewardBasic _battleRewardBasic )
    {
        InitIcon();

        _basic = _battleRewardBasic;

        // Clearing the builder lets it be reused for this row's rank text.
        _sb.Length = 0;

        // 등수
        if( 0f != _basic._rankRate )
        {
            // Rank type 1 shows a rank or a rank range, and any other type shows a single local
            // text. A rank rate of 0 leaves the label empty.
            if( 1 == _basic._rankType )
            {
                // The previous tier is looked up by this tier's _index minus 1.
                GuildBattleRewardBasic prevBasic = GuildInfoData.GetBattleRewardBasicByIndex(_basic._index -1);
                if( null != prevBasic )
                {
                    // A range is shown only when there is a gap. If the previous tier ends at 10
                    // and this one at 50, the label reads 11 to 50 with the rank suffix; if this
                    // one ends at 11, only 11 is shown.
                    if( prevBasic._rankRate + 1f < _basic._rankRate )
                    {
                        _sb.Append( prevBasic._rankRate + 1f ).Append( LocalTextData.GetLocalText( 85 ) ).Append("~");
                    }
                }
                _sb.Append( _basic._rankRate ).Append( LocalTextData.GetLocalText( 85 ) );
            }
            else
            {
                _sb.Append( LocalTextData.GetLocalText( 2898 ) );
            }
        }

        // Only the row whose _index equals the current reward index shows the highlight.
        _objectSelected.SetActive( _basic._index == _currentBasicIndex );
        _labelRankValue.text = _sb.ToString();

        SetRewardIconTransform( _basic.GetRewardList() );
    }
    
    private void SetRewardIconTransform( List<RandomGoodsBasic> _goodsList )
    {
        for( int i = 0 , max = _goodsList.Count ; i < max; ++i )
        {
            GameObject go = CreateIcon( _goodsList[ i ] );
            if( null != go )
            {
                // The position in the reward list is stored on the icon so OnSelectTrigger can
                // find the reward again.
                go.SendMessage("SetUniqueIndex", (uint)i );

                Transform t = go.transform;
                t.parent = this.transform;
                t.localScale = _iconScale;
                // Icons are right-aligned. With the default values and 3 rewards, the x positions
                // are 135, 200 and 265.
                t.localPosition = new Vector3( _startPosx - ((max - (i + 1)) * _distancex) , 0 , 0 );
            }
        }
    }
    #endregion Receiver

    #region Event

    private void OnSelectTrigger( uint _uindex )
    {
        if( null == _basic )
        {
            return;
        }
        
        List<RandomGoodsBasic> list = _basic.GetRewardList();
        // An index past the end of the reward list is ignored.
        if( _uindex < 0 || list.Count <= _uindex )
        {
            return;
        }

        if (FindObjectManager.instance != null)
        {
            RandomGoodsBasic goods = list[ (int)_uindex ];

            // The viewer receives the reward's type, code and count.
            ViewerCardInfo viewerCardInfo
                = new ViewerCardInfo(goods._type, goods._code, goods._count, 0, 0, null, null, "OnCompleteClose");

            FindObjectManager.instance.SetViewer( viewerCardInfo );
        }
    }
    #endregion Event
}
