/*
 * Shows a character's costume icon and name and, when the viewer type allows, a costume button
 * with an owned-over-total count that opens a costume window. SetViewerType must run before
 * SetCostumeIcon, because the button check reads the stored viewer type. SetCostumeIcon stores the
 * character data, resolves a costume, then runs the check and the count. The count step also fills
 * the costume list that the window receives after the fade-in started by the button click. Display
 * updates go out by name through SendMessage, so each target object needs a component that handles
 * those messages.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharCostumeInfo : MonoBehaviour
{
    #region // META DATA

    #region // VARIABLES

    //============================================================
    // MEMBER VARIABLES
    //============================================================

    private BattleCharData _battleCharData;

    /// <summary>
    /// Filled only by CostumeInvenCount, so it stays unset for the window unless the button check
    /// passed during SetCostumeIcon.
    /// </summary>
    private List<CostumeBasic> _costumeBasicList;

    /// <summary>
    /// Cast to CharViewerType in the button check; the default 0 is used until SetViewerType is
    /// called.
    /// </summary>
    private int _charViewerType = 0;

    #endregion // VARIABLES

    #region // OBJECTS

    //============================================================
    // OBJECTS
    //============================================================

    public GameObject _charCostumeIcon;

    public GameObject _costumeName;

    public GameObject _costumeCount;

    public GameObject _costumeButton;

    public GameObject _costumeWindow;
    #endregion // OBJECTS

    #endregion // META DATA

    #region // PULIC METHODS

    //============================================================
    // Public Methods
    //============================================================

    void SetCostumeIcon( BattleCharData _data )
    {
        _battleCharData = _data;
        CostumeBasic costumeBasic = CostumeData.GetCostumeBasicByCostumeCode( _battleCharData.GetCostumeCode() );
        // The button is shown first, then hidden again either by the no-costume branch or by the
        // viewer-type check below.
        _costumeButton.SetActive( true );
        if( costumeBasic != null )
        {
            _charCostumeIcon.SendMessage( "ChangeSpriteByPath", costumeBasic.GetCharDesignBasic()._uiIconImageName );
        }
        else
        {
            // Falls back to a costume matched by the character's design code when the costume code
            // finds none.
            costumeBasic = CostumeData.GetCostumeBasicByCharDesignCode( _battleCharData.GetChar()._designCode );
            if( costumeBasic == null )
            {
                // With no costume from either lookup, the base design icon is shown and the name
                // reads local text 64011 above the character name. The button is hidden before
                // returning, so no count is made.
                _charCostumeIcon.SendMessage( "ChangeSpriteByPath", _battleCharData.GetCharDesignBasic()._uiIconImageName );
                _costumeName.SendMessage( "SetText", string.Format( "{0}\n{1}", LocalTextData.GetLocalText( 64011 ), _battleCharData.GetChar()._name ) );
                _costumeButton.SetActive( false );
                return;
            }
            _charCostumeIcon.SendMessage( "ChangeSpriteByPath", costumeBasic.GetCharDesignBasic()._uiIconImageName );
        }
        _costumeName.SendMessage( "SetText", costumeBasic.GetCostumeName() );

        if( false == CostumeButtonInvenCheck() )
        {
            return;
        }

        CostumeInvenCount();
    }
    
    /// <summary>
    /// Only the inventory-select viewer shows the costume button, and only with a costume window set;
    /// otherwise it returns false, so the count is skipped.
    /// </summary>
    bool CostumeButtonInvenCheck()
    {
        bool bCostumeButton = false;
        // A value that matches no case leaves the flag false, as do all listed types but
        // CVT_INVEN_SELECT.
        switch( ( CharViewerType )_charViewerType )
        {
            case CharViewerType.CVT_INVEN_SELECT: bCostumeButton = true; break;
            case CharViewerType.CVT_NORMAL: bCostumeButton = false; break;
            case CharViewerType.CVT_NEW: bCostumeButton = false; break;
            case CharViewerType.CVT_OTHER_PLAYER_CHAR: bCostumeButton = false; break;
            case CharViewerType.CVT_JUST_DISPLAY_CHAR: bCostumeButton = false; break;
        }
        if( _costumeWindow == null )
        {
            bCostumeButton = false;
        }
        _costumeButton.SetActive( bCostumeButton );
        return bCostumeButton;
    }

    void SetViewerType( int _type )
    {
        _charViewerType = _type;
    }

    void CostumeInvenCount()
    {
        _costumeBasicList = CostumeData.GetCostumeBasicListByCharUniqueCode( _battleCharData.GetChar().GetUniqueCode() );

        // Trace: a character with three costumes, one of them in the inventory, and a violet
        // growth type gives 1 + 1 + 1 = 3 and the text "3/3".
        int nCount = 1;
        for( int i = 0; i < _costumeBasicList.Count; ++i )
        {
            if( true == CostumeInvenManager.IsInvenCostume( _costumeBasicList[i]._costumeCode ) )
            {
                ++nCount;
            }
        }

        if( _battleCharData.GetChar()._growType == ( int )E_CHAR_GROWTH_TYPE.CGT_VIOLET )
        {
            ++nCount;
        }

        string txt = nCount + "/" + _costumeBasicList.Count;
        _costumeCount.SendMessage( "SetText", txt );
    }

    //============================================================
    // Public Button Methods
    //============================================================

    public void OnClickCostumeListButton()
    {
        // The window is opened from the fade callback, not here, so it appears only once the
        // fade-in completes.
        BlackScene.instance.SetFadeIn( OnCompleteFadeIn );
    }

    void OnCompleteFadeIn()
    {
        _costumeWindow.SetActive( true );
        // Local text 64018 has its "@" replaced by the character's name to form the text passed to
        // the window.
        _costumeWindow.SendMessage( "SetCostumeShopWindow", new CostumeWindowData( _battleCharData.GetBattleInvenIndex(), CostumeWindowOpenType.CWOP_CHARWINDOW, _costumeBasicList, LocalTextData.GetLocalText( 64018 ).Replace( "@", _battleCharData.GetChar()._name ) ) );
    }
    #endregion // PUBLIC METHODS
}
