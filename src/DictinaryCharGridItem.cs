/*
 * Shows one cell of the character dictionary: an icon, a name coloured by growth type and star
 * count, and an optional new-character badge. The parent row sends SetEventTrigger and then
 * SetDictionaryBasic. CharInvenManager.IsCollection decides whether the icon is greyed and the
 * name faded for characters the user lacks. A click forwards the stored character to the event
 * trigger as ShowCharViewer.
 */
using UnityEngine;

public class DictinaryCharGridItem : MonoBehaviour
{
    public GameObject _objectCharName;
    public GameObject _objectNewChar;
    public Vector3 _charIconPos;
    public Vector3 _charIconScale;

    public Color[] _colorNormalChar;
    public Color[] _colorAwakeChar;
    public Color[] _colorAwakenCompletChar;

    //Used when the character is disabled
    public Color _disableColorA;

    GameObject _objectCharIcon;
    CharBasic _charBasic;
    GameObject _objectEventTrigger;

    void Awake()
    {
        Transform _transform = transform;

        _objectCharIcon = Instantiate( Resources.Load( "Prefabs/Icon/CharSimpleIcon", typeof( GameObject ) ) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
        Transform _transformCharIcon = _objectCharIcon.transform;
        _transformCharIcon.parent = _transform;
        _transformCharIcon.localScale = _charIconScale;
        _transformCharIcon.localPosition = _charIconPos;
        // The icon stays hidden until SetDictionaryBasic supplies a character.
        _objectCharIcon.SetActive( false );
    }

    void SetEventTrigger( GameObject _object )
    {
        _objectEventTrigger = _object;
    }

    //Via DictinaryCharGridItemListOut's SetCharDictionaryBasic call
    //DictinaryCharGridItemListOut의 SetCharDictionaryBasic 호출로 인해
    void SetDictionaryBasic( CharDictionaryBasic _dicBasic )
    {
        _charBasic = _dicBasic._charBasic;

        _objectCharIcon.SetActive( true );
        _objectCharIcon.SendMessage( "OnColliderEnabled", false );
        _objectCharIcon.SendMessage( "DisableLevel" );
        // Owned characters show a normal icon; characters not in the collection get the disabled
        // look.
        if ( CharInvenManager.IsCollection( _charBasic._code ) )
            _objectCharIcon.SendMessage( "SetDisable", false );
        else
            _objectCharIcon.SendMessage( "SetDisable", true );
        _objectCharIcon.SendMessage( "SetStar", _charBasic );
        // Design 0 is requested, so the dictionary shows that design rather than any costume.
        _objectCharIcon.SendMessage( "SetCharPath", _charBasic.GetCharDesignBasic( 0 )._uiIconImageName );
        _objectCharIcon.SendMessage( "SetCharType", _charBasic._type );

        SetCharName();

        // set new char label
        NewTitleDictionaryBasic _newCharTitleBasic = CharDictionaryData.GetDicinaryItemNewCharLabel( _dicBasic );
        // The badge appears only when a label entry exists and its title code is not 0.
        if ( _newCharTitleBasic != null && _newCharTitleBasic._titleCode != 0 )
        {
            _objectNewChar.SetActive( true );
            _objectNewChar.SendMessage( "SetTitleCodeObject", _newCharTitleBasic );
        }
        else
        {
            _objectNewChar.SetActive( false );
        }

    }

    //char owner rank does not show
    //캐릭터 이름만 보인다 등급이 표시 되지 않는다.
    void SetCharName()
    {
        if ( _charBasic == null )
            return;

        Color color;
        if ( _charBasic._growType == (int)E_CharGrowType.Groade )
        {
            // The colour arrays are indexed by star minus one, so a 3-star character uses element
            // 2, and each array needs an entry for every star value in use. Groade is checked
            // before the general growType above 0 case, so it gets its own palette.
            color = _colorAwakenCompletChar[_charBasic._star - 1];
        }
        else if ( _charBasic._growType > 0 )
        {
            //Awakened
			//각성
            color = _colorAwakeChar[_charBasic._star - 1];
        }
        else
        {
			//Not up
			//각성 하지 않음
            color = _colorNormalChar[_charBasic._star - 1];
        }

        //If the character is not in your owned character list, you will see the name in semi-transparent
        //캐릭터가 유저의 보유 캐릭터 목록에 없을 경우 이름이 반투명으로 보인다.
        if ( CharInvenManager.IsCollection( _charBasic._code ) )
        {
            color.a = 1.0f;
        }
        else
        {
            // Only the alpha of _disableColorA is used; the hue still comes from the palette
            // chosen above.
            color.a = _disableColorA.a;
        }

        _objectCharName.SendMessage( "SetTextColor", color );

        _objectCharName.SendMessage( "SetText", _charBasic._name );
    }

    public void OnClickDictinaryCharGridItem()
    {
        if ( _objectEventTrigger == null )
            return;

        if ( _charBasic == null )
            return;

        // The viewer request is sent only while the trigger object is active in the hierarchy.
        if ( _objectEventTrigger.activeInHierarchy )
        {
            _objectEventTrigger.SendMessage( "ShowCharViewer", _charBasic );
        }
    }
}
