/*
 * Fills a character detail panel from battle character data: card image, type background, icon and
 * label, a name colored by growth type and star count, and a star sprite. SetCharDetailViewer
 * caches the data and the character basic. It then picks the illustration view when the design has
 * an illustration prefab, and the battle image otherwise. OnCharIllustration and OnBattleImage
 * flip one shared flag, and SetIllustButtonViewer uses it to show exactly one of the two views and
 * its selector marker.
 */
using UnityEngine;

public class CharDetailViewer : MonoBehaviour
{
    //------------------------------------------------------------
    public GameObject _objectCharacter;
    public GameObject _objectCharTypeBack;
    public GameObject _objectCharIllustviewer;
    public GameObject _objectIllustViewButton;
    public GameObject _objectBattleImageViewButton;
    public GameObject _objectIllustButtonSelecter;
    public GameObject _objectBattleImageButtonSelecter;
    public UILabel _labelCharName;
    public UILabel _labelTypeName;
    public UISprite _spriteStar;
    public UISprite _spriteCharTypeIcon;
    public Color[] _colorNormalCharName;
    public Color[] _colorAwakeCharName;
    public Color[] _colorAwakenCompletCharName;
    public string[] _stringTypeName;
    //------------------------------------------------------------
    BattleCharData _battleCharData;
    /// <summary>
    /// Cached by SetCharDetailViewer and read by SetCharName and SetStarSprite, so those run only
    /// after it.
    /// </summary>
    CharBasic _charBasic;
    bool _bIllustButtonView = false;
    string _typeName = @"type";
    string _iconStarSilver = @"icon_star_silver";
    string _iconStarGold = @"icon_star_gold";
    string _iconStarViolet = @"icon_star_violet";

    private void SetCharDetailViewer( BattleCharData _charData )
    {
        _battleCharData = _charData;
        _charBasic = _charData.GetChar();

        _objectCharacter.SetActive( true );
        _objectCharacter.SendMessage( "ChangeSpriteByPath", _charData.GetCharDesignBasic()._uiCardImageName );
		_objectCharacter.SendMessage( "MakePixelPerfect" );

        // The type number is appended to the name: type 2 gives "bg2_kingdom2" here and "type2"
        // for the icon below.
        _objectCharTypeBack.SendMessage( "ChangeSpriteByName", @"bg2_kingdom" + _battleCharData.GetChar()._type.ToString() );
        _spriteCharTypeIcon.spriteName = _typeName + _battleCharData.GetChar()._type.ToString();
        // Types are 1-based here: type 2 reads _stringTypeName[1], so the array needs at least as
        // many entries as the highest type.
        _labelTypeName.text = _stringTypeName[ _battleCharData.GetChar()._type - 1 ];

		if( _charData.GetCharDesignBasic().IsIllustrationPrefab == true )
		{
			OnCharIllustration();
		}
		else
		{
			OnBattleImage();
		}

        SetIllustrationButton( _battleCharData );

        SetCharName();

        SetStarSprite();
    }

    private void SetIllustrationButton( BattleCharData _charData )
    {
        if ( _charData != null )
        {
            // The illustration button is enabled only when the design has an illustration prefab,
            // matching the view chosen above.
            _objectIllustViewButton.SendMessage( @"SetButtonEnable", _charData.GetCharDesignBasic().IsIllustrationPrefab );
        }
        else
        {
            _objectIllustViewButton.SendMessage( @"SetButtonEnable", false );
            GameUtil.Log( @"CharCardModalWindow EnableButton - CharBasic is null" );
        }
    }

    void SetCharName()
    {
        // Violet growth is checked first, any other positive growth type uses the awakened colors,
        // and zero or below uses the normal ones; star 3 reads index 2 of the chosen array.
        if ( _charBasic._growType == ( int )E_CHAR_GROWTH_TYPE.CGT_VIOLET )
        {
            _labelCharName.color = _colorAwakenCompletCharName[ _charBasic._star - 1 ];
        }
        else if ( _charBasic._growType > 0 )
        {
            _labelCharName.color = _colorAwakeCharName[ _charBasic._star - 1 ];
        }
        else
        {
            _labelCharName.color = _colorNormalCharName[ _charBasic._star - 1 ];
        }
        _labelCharName.text = _charBasic._fullName;
    }

    private void SetStarSprite()
    {
        string iconType = string.Empty;
        switch ( _charBasic._growType )
        {
            case ( int )E_CHAR_GROWTH_TYPE.CGT_VIOLET:
                iconType = _iconStarViolet;
                break;
            case ( int )E_CHAR_GROWTH_TYPE.CGT_ABLE:
                iconType = _iconStarGold;
                break;
            case ( int )E_CHAR_GROWTH_TYPE.CGT_COMPLETE:
                iconType = _iconStarGold;
                break;
            default:
                iconType = _iconStarSilver;
                break;
        } 
        // The star count is appended to the prefix, so gold growth with 5 stars gives
        // "icon_star_gold5"; MakePixelPerfect then sizes the sprite to that image.
        _spriteStar.spriteName = iconType + _charBasic._star;
        _spriteStar.MakePixelPerfect();            
    }

    //------------------------------------------------------------
    #region // ILLUST VIEWER
    //============================================================

    public void OnCharIllustration()
    {
        _bIllustButtonView = true;
        SetIllustButtonViewer();
        // The illustration viewer is activated by SetIllustButtonViewer just above, before it
        // receives the NPC prefab to show.
        _objectCharIllustviewer.SendMessage( @"ShowNpc", _battleCharData.GetCharDesignBasic()._npcPrefeb );     
    }

    public void OnBattleImage()
    {
        _bIllustButtonView = false;
        SetIllustButtonViewer();
    }

    private void SetIllustButtonViewer()
    {
        _objectCharacter.SetActive( !_bIllustButtonView );
        _objectCharIllustviewer.SetActive( _bIllustButtonView );
        _objectIllustButtonSelecter.SetActive( _bIllustButtonView );
        _objectBattleImageButtonSelecter.SetActive( !_bIllustButtonView );
        // The button for the mode being shown loses its collider, so only the button for the other
        // mode can be clicked.
        _objectBattleImageViewButton.SendMessage( @"SetColliderEnable", _bIllustButtonView );
        _objectIllustViewButton.SendMessage( @"SetColliderEnable", !_bIllustButtonView );
        
    }
    //============================================================
    #endregion
}
