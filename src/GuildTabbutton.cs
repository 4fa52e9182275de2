/*
 * A tab button that swaps between a normal look and a selected look taken from inspector values
 * (depth, sprite, size, position, label gradient, font size) and shows or hides its content
 * object. A press selects the tab, unless the user is guild master and guild info has changes
 * pending, in which case the guild container is notified instead. Selection is reported to the
 * parent set through SetObjectParent, which unselects the other tabs.
 */
using UnityEngine;

public class GuildTabbutton : MonoBehaviour {
    public  UISprite        _backButton;
    public  UILabel         _labelTitle;
    public  GameObject      _containObejct;
    public  GameObject      _objectGuildContain;

    /// <summary>
    /// The selected depth of -4 draws the selected background above normal ones at -5.
    /// </summary>
    public int              _normalDepth = -5;
    public string           _normalName;
    public Vector2          _normalSize;
    public Vector3          _normalPos;
    public Color            _normalColor1;
    public Color            _normalColor2;
    public int              _normalFontSize;

    public int              _selectDepth = -4;
    public string           _selectName;
    public Vector2          _selectSize;
    public Vector3          _selectPos;
    public Color            _selectColor1;
    public Color            _selectColor2;
    public int              _selectFontSize;

    public bool             _selectTab;
    public int              _uniqueIndex;

    private GameObject      _objectParent;

    private void Awake()
    {
    }

    private void OnDisable()
    {
        // Disabling the button also hides its page, so a hidden tab leaves no page open.
        if( _containObejct != null && _containObejct.activeSelf == true )
        {
            _containObejct.SetActive( false );
        }
    }

    private void SetObjectParent( GameObject _parent )
    {
        _objectParent = _parent;
    }

    private void OnPress( bool _pressed )
    {
        // Only the press-down acts; the release is ignored.
        if( _pressed == true )
        {
            if( GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType() == GuildMemberPosition.GMP_MASTER )
            {
                if( GuildManager.IsChangeGuildInfo() )
                {
                    _objectGuildContain.SendMessage( "ChangeGuildInfoException" );
                    return;
                }
            }
           
            SelectTab();
        }
    }

    private void SetTitle( string _title )
    {
        _labelTitle.text = _title;
    }

    private void SelectTab()
    {
        _selectTab = true;

        // The parent is told first. Without a parent, other tabs are not unselected.
        if( _objectParent )
        {
            _objectParent.SendMessage( "OnSelect", _uniqueIndex );
        }

        // The collider is turned off so the selected tab can't be pressed again; UnSelectTab turns
        // it back on.
        this.gameObject.GetComponent<Collider>().enabled      = false;
        _backButton.depth                   = _selectDepth;
        _backButton.spriteName              = _selectName;
        // The sizes are truncated to int, so 120.7 becomes 120.
        _backButton.width                   = (int)_selectSize.x;
        _backButton.height                  = (int)_selectSize.y;
        _backButton.transform.localPosition = _selectPos;
        _labelTitle.gradientTop             = _selectColor1;
        _labelTitle.gradientBottom          = _selectColor2;
        _labelTitle.fontSize                = _selectFontSize;

        if( _containObejct )
        {
            _containObejct.SetActive( true );
            _containObejct.SendMessage( "SelectWindow" );
        }
    }

    private void UnSelectTab()
    {
        _selectTab = false;

        this.gameObject.GetComponent<Collider>().enabled      = true;
        _backButton.depth                   = _normalDepth;
        _backButton.spriteName              = _normalName;
        _backButton.width                   = (int)_normalSize.x;
        _backButton.height                  = (int)_normalSize.y;
        _backButton.transform.localPosition = _normalPos;
        _labelTitle.gradientTop             = _normalColor1;
        _labelTitle.gradientBottom          = _normalColor2;
        _labelTitle.fontSize                = _normalFontSize;

        if( _containObejct )
        {
            // "UnSelectWindow" is sent only to a content object that was active; it is then always
            // hidden.
            if( _containObejct.activeSelf == true )
            {
                _containObejct.SendMessage( "UnSelectWindow" );
            }
            _containObejct.SetActive( false );
        }
    }
}
