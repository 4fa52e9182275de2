/*
 * One season button: it shows the label for its mode and season, highlights itself when its season
 * matches the selection, and reports clicks to the grid that set it as event trigger.
 */
using UnityEngine;

public class TopRankingSeasonGridItem : MonoBehaviour {
    public UILabel _labelTitle;

    public UISprite _spriteBack;

    public Color _normalTop;

    public Color _normalBot;

    public Color _selectTop;

    public Color _selectBot;

    private GameObject _objectEventTrigger;

    private int _season;

    private string _buttonNormal = "bg_textbar";

    private string _buttonSelect = "bg_textbar3";

    private TopRankingModeType _type = TopRankingModeType.MAX;

    #region - Set EventTrigger -

    private void SetEventTrigger( GameObject _obj ) {
        _objectEventTrigger = _obj;
    }

    #endregion

    #region - Init -

    /// <summary>
    /// Returns the button to a blank, unselected state; season 0 marks it as empty, so clicks on it
    /// are ignored.
    /// </summary>
    private void Init() {
        _spriteBack.spriteName = _buttonNormal;
        _labelTitle.text       = string.Empty;
        _type                  = TopRankingModeType.MAX;
        _season                = 0;
    }

    #endregion

    private void SetType( TopRankingModeType _modeType ) {
        _type = _modeType;
    }

    /// <summary>
    /// Needs SetType first, because the label text depends on the stored mode.
    /// </summary>
    private void SetSeason( int _seasonNum ) {
        _season          = _seasonNum;
        _labelTitle.text = ModeTopRankingManager.GetSeasonGridText( _type,
            _season );
    }

    /// <summary>
    /// Swaps the sprite and the label gradient between the selected and normal looks.
    /// </summary>
    private void OnSelectSeason( int _num ) {
        if( _num == _season ) {
            _spriteBack.spriteName   = _buttonSelect;
            _labelTitle.gradientTop  = _selectTop;
            _labelTitle.gradientBottom = _selectBot;
        }
        else {
            _spriteBack.spriteName   = _buttonNormal;
            _labelTitle.gradientTop  = _normalTop;
            _labelTitle.gradientBottom = _normalBot;
        }
    }

    /// <summary>
    /// Public so the UI click event can call it; blank buttons with season 0 do nothing.
    /// </summary>
    public void OnClickSeasonGridItem() {
        if( _season == 0 ) {
            return;
        }

        _objectEventTrigger.SendMessage( "SelectSeasonItem",
            _season );
    }
}
