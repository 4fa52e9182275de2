/*
 * Shows a character's icon from its first design. On click, it opens the simple character card
 * window with data built from the character code at its maximum growth level.
 */
using UnityEngine;

public class CharDisplayIconItem : MonoBehaviour
{
    public GameObject _objectCharIcon;

    private GameObject _objectCardSimpleWindow;
    private CharBasic _setCharBasic;
    //------------------------------------------------------------    

    private void SetCharIconItem( CharBasic _charBasic )
    {
        _setCharBasic = _charBasic;
        _objectCharIcon.SendMessage( "ChangeSpriteByPath", _charBasic.GetCharDesignBasic(0)._uiIconImageName );
    }

    public void OnClickSetCharIcon()
    {
        if ( _objectCardSimpleWindow == null )
        {
            if( FindObjectManager.instance != null )
            {
                // The window is looked up by name once and cached for later clicks.
                _objectCardSimpleWindow = FindObjectManager.instance.GetObject( @"CharCardSimpleWindow" );
            }
        }
        _objectCardSimpleWindow.SetActive( true );
        _objectCardSimpleWindow.SendMessage( "SetCharacterSimpleData", new BattleCharData( GameUtil.ConvertSimpleByCharCode( _setCharBasic._code, ( short )_setCharBasic._growthInfo._maxLevel, 0 ) ) );
    }
}
