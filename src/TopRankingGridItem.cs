/*
 * Draws one ranking row from a ModeTopRankingBasic. CreateModeTopRanking first hands the entry to
 * the rank and icon children. It then fills score, tier, sub text, name and level, depending on
 * whether the row belongs to a season ranking or a first-place list, and finally re-sorts the
 * title children. The stored entry is used later by OnClickInfo, which forwards it to the grid set
 * by SetEventTrigger.
 */
using UnityEngine;

public class TopRankingGridItem : MonoBehaviour {
    /// <summary>
    /// Title offsets for season rows, picked by the mode's integer value, so every mode shown must
    /// index inside the array.
    /// </summary>
    public Vector3[] _titlePos = new Vector3[4];

    public GameObject _objectIconParent;

    public GameObject _objectRankItem;

    public GameObject _objectTierIcon;

    public GameObject _objectEffectBackground;

    public Transform _transformTitleParent;

    /// <summary>
    /// Same as _titlePos, but used for first-place rows.
    /// </summary>
    public Vector3[] _pos1stTitle = new Vector3[4];

    public GameObject _objectName;

    public GameObject _objectLevel;

    public GameObject _objectSubText;

    public GameObject _objectScoreIcon;

    public GameObject _objectScore;

    public Color _leaderFrameColor;

    public Color _guildIntroduceColor;

    private ModeTopRankingBasic _basic;

    /// <summary>
    /// Object that receives ShowInfo on click; the grid sets it once after creating the row.
    /// </summary>
    private GameObject _objectEventTrigger;

    #region - Set EventTrigger -

    private void SetEventTrigger( GameObject _object ) {
        _objectEventTrigger = _object;
    }

    #endregion

    #region - Create -

    /// <summary>
    /// Called by SendMessage each time the wrap list rebinds this pooled row, so every part that
    /// varies between entries has to be set again here.
    /// </summary>
    private void CreateModeTopRanking( ModeTopRankingBasic _topRankingBasic ) {
        _basic = _topRankingBasic;

        _objectRankItem.SetActive( true );
        _objectIconParent.SetActive( true );
        _objectRankItem.SendMessage( "SetRankInfo",
            _basic );
        _objectIconParent.SendMessage( "SetIconInfo",
            _basic );

        if( _basic._uiType == TopRankingUIType.TRUT_SEASON_RANKING ) {
            SetScore();
            SetTierIcon();
            // The effect background shows only for entries in the before state.
            _objectEffectBackground.SetActive( _basic._stateType == TopRankingStateType.TRST_BEFORE );
            _transformTitleParent.localPosition = _titlePos[( int )_basic._modeType];
        }
        else if( _basic._uiType == TopRankingUIType.TRUT_1st_RANKING ) {
            // First-place rows show a count built from the winning streak instead of a score, with
            // no score icon or effect background. The tier icon is not touched in this branch.
            SetCount();
            _objectScoreIcon.SetActive( false );
            _objectEffectBackground.SetActive( false );
            _transformTitleParent.localPosition = _pos1stTitle[( int )_basic._modeType];
        }

        // Guild war rows hide the frame sub text. Other modes show the frame name, and a lineCode
        // of 0 gives the empty frame name.
        if( _basic._modeType == TopRankingModeType.TRMT_RANK_GUILD_WAR ) {
            _objectSubText.SetActive( false );
        }
        else {
            _objectSubText.SetActive( true );
            _objectSubText.SendMessage( "SetTextTopGradation",
                _leaderFrameColor );
            _objectSubText.SendMessage( "SetTextBottomGradation",
                _leaderFrameColor );

            if( _basic._lineCode == 0 ) {
                _objectSubText.SendMessage( "SetText",
                    ModeTopRankingManager.GetEmptyFrameName() );
            }
            else {
                var emptyData = ResourcesData.GetResourcesBasicByCode( _basic._lineCode );

                // When the code has no resource entry, no text is sent, so the label keeps
                // whatever text it showed before.
                if( emptyData != null ) {
                    _objectSubText.SendMessage( "SetText",
                        emptyData._nameNoneBB );
                }
            }
        }

        _objectName.SendMessage( "SetText",
            _basic._name );
        _objectLevel.SetActive( true );
        _objectLevel.SendMessage( "SetText",
            ModeTopRankingManager.GetLevelText() + _basic._level );
        // Sort runs last so the title children are laid out using the texts just set.
        _transformTitleParent.gameObject.SendMessage( "Sort" );
    }

    /// <summary>
    /// Duel and new star duel look up a tier from rank and record score; if no tier is found, the
    /// icon is left unchanged. Guild war and arena always hide it.
    /// </summary>
    private void SetTierIcon() {
        var type = _basic._modeType;

        switch( type ) {
            case TopRankingModeType.TRMT_RANK_DUEL:
                var duelTierData = DuelModeData.GetTierBasic( _basic._rank,
                    _basic._recordScore );

                if( duelTierData != null ) {
                    _objectTierIcon.SetActive( true );
                    _objectTierIcon.SendMessage( "ChangeSpriteByPath",
                        duelTierData._tierIconPath );
                }

                break;
            case TopRankingModeType.TRMT_RANK_NEW_STAR_DUEL:
                var newStarDuelData = NewStarDuelData.GetTierBasic( _basic._rank,
                    _basic._recordScore );

                if( newStarDuelData != null ) {
                    _objectTierIcon.SetActive( true );
                    _objectTierIcon.SendMessage( "ChangeSpriteByPath",
                        newStarDuelData._tierIconPath );
                }

                break;
            case TopRankingModeType.TRMT_RANK_GUILD_WAR:
                _objectTierIcon.SetActive( false );
                break;
            case TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT:
                _objectTierIcon.SetActive( false );
                break;
        }
    }

    /// <summary>
    /// Duel modes show the score without its icon, guild war shows both, and arena shows the score
    /// only in the current state. Any other mode leaves both objects as they were.
    /// </summary>
    private void SetScore() {
        switch( _basic._modeType ) {
            case TopRankingModeType.TRMT_RANK_DUEL:
            case TopRankingModeType.TRMT_RANK_NEW_STAR_DUEL:
                _objectScoreIcon.SetActive( false );
                _objectScore.SetActive( true );
                _objectScore.SendMessage( "SetText",
                    ModeTopRankingManager.GetRankingGridScoreText( _basic._modeType,
                        _basic._recordScore ) );

                break;
            case TopRankingModeType.TRMT_RANK_GUILD_WAR:
                _objectScoreIcon.SetActive( true );
                _objectScore.SetActive( true );
                _objectScore.SendMessage( "SetText",
                    ModeTopRankingManager.GetRankingGridScoreText( _basic._modeType,
                        _basic._recordScore ) );

                break;
            case TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT:
                _objectScoreIcon.SetActive( false );

                if( _basic._stateType == TopRankingStateType.TRST_CURRENT ) {
                    _objectScore.SetActive( true );
                    _objectScore.SendMessage( "SetText",
                        ModeTopRankingManager.GetRankingGridScoreText( _basic._modeType,
                            _basic._recordScore ) );
                }
                else {
                    _objectScore.SetActive( false );
                }

                break;
        }
    }

    /// <summary>
    /// Shows the winning streak count text for the four ranking modes. Any other mode value leaves
    /// the score object untouched.
    /// </summary>
    private void SetCount() {
        switch( _basic._modeType ) {
            case TopRankingModeType.TRMT_RANK_DUEL:
            case TopRankingModeType.TRMT_RANK_NEW_STAR_DUEL:
            case TopRankingModeType.TRMT_RANK_GUILD_WAR:
            case TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT:
                _objectScore.SetActive( true );
                _objectScore.SendMessage( "SetText",
                    ModeTopRankingManager.GetRankingGridCountText( _basic._modeType,
                        _basic._winningStreak ) );
                break;
        }
    }

    #endregion

    /// <summary>
    /// Public so a UI event can call it. Clicks are ignored before an entry is bound, on entries
    /// with index 0, and before SetEventTrigger has run.
    /// </summary>
    public void OnClickInfo() {
        if( _basic == null ) {
            return;
        }

        if( _basic._index == 0 ) {
            return;
        }

        if( _objectEventTrigger == null ) {
            return;
        }

        _objectEventTrigger.SendMessage( "ShowInfo",
            _basic );
    }
}
