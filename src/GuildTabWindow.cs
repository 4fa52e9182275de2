/*
 * Coordinates a set of tab buttons. On enable it gives each active button this object as parent,
 * so a button's selection reports back through OnSelect. OnFixedSelect selects the active button
 * whose _uniqueIndex matches the requested index. OnSelect unselects every other active button and
 * forwards the index to the window selector. Inactive buttons, and buttons without the tab
 * component, are skipped.
 */
using UnityEngine;

public class GuildTabWindow : MonoBehaviour {
    public  GameObject      _objectWindowSelector;

    public  GameObject[]    _objectButtonList;

    private void OnEnable()
    {
        foreach( GameObject _object in _objectButtonList )
        {
            if( _object.activeSelf == true )
            {
                _object.SendMessage( "SetObjectParent", this.gameObject );
            }
        }
    }

    private void OnFixedSelect( int _index )
    {
        foreach( GameObject _object in _objectButtonList )
        {
            if( _object.activeSelf == true )
            {
                GuildTabbutton _buttonBasic = GameUtil.GetSafeComponent< GuildTabbutton >( _object );
                if( _buttonBasic == null )
                {
                    continue;
                }

                if( _index == _buttonBasic._uniqueIndex )
                {
                    // The button's SelectTab calls back into OnSelect, which unselects the other
                    // buttons.
                    _object.SendMessage( "SelectTab" );
                }
            }
        }
    }

    private void OnSelect( int _index )
    {
        foreach( GameObject _object in _objectButtonList )
        {
            if( _object.activeSelf == true )
            {
                GuildTabbutton _buttonBasic = GameUtil.GetSafeComponent< GuildTabbutton >( _object );
                if( _buttonBasic == null )
                {
                    continue;
                }

                if( _index != _buttonBasic._uniqueIndex )
                {
                    _object.SendMessage( "UnSelectTab" );
                }
            }
        }

        if( _objectWindowSelector )
        {
            // The window selector is optional; without it only the buttons change.
            _objectWindowSelector.SendMessage( "CurrentSelectIndex", _index );
        }
    }

    public void OnClose()
    {
        if( _objectWindowSelector )
        {
            // Closing hides the selector, not this object.
            _objectWindowSelector.SetActive( false );
        }
    }
}
