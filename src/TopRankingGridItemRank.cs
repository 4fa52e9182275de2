/*
 * Fills the rank area of a ranking row: the rank number or arena title, the change from the
 * previous rank, the winning streak and the previous season label. SetRankInfo hides every part
 * first because the row is reused, then turns on only the parts that the entry's UI type, state
 * and mode call for. CustomSortOptionChange then picks the layout and re-sorts the labels.
 */
using UnityEngine;

public class TopRankingGridItemRank : MonoBehaviour {
    public WidgetSortType _defaultSortType = WidgetSortType.WST_CENTER;

    public WidgetSortType _arenaSortType = WidgetSortType.WST_LEFT;

    public GameObject _objectWinningStreak;

    public GameObject _objectSeason;

    public GameObject _objectBackground;

    public GameObject _objectRank;

    public GameObject _objectCahnge;

    /// <summary>
    /// Color prefixes placed before the change texts; each text is closed with NGUI's [-] tag.
    /// </summary>
    public string _upColor;

    public string _newColor;

    public string _downColor;

    public string _equalColor;

    /// <summary>
    /// Layout component whose sort type and start offset switch between the default and arena
    /// settings.
    /// </summary>
    public ChildLabelSort _sort;

    public float _defaultOffSet;

    public float _arenaSortOffSet;

    private ModeTopRankingBasic _basic;

    #region - Set Info -

    private void SetRankInfo( ModeTopRankingBasic _topRankingBasic ) {
        _basic = _topRankingBasic;

        _objectRank.SetActive( false );
        _objectCahnge.SetActive( false );
        _objectSeason.SetActive( false );
        _objectBackground.SetActive( false );
        _objectWinningStreak.SetActive( false );

        // First-place rows show only the background and the rank number.
        if( _basic._uiType == TopRankingUIType.TRUT_1st_RANKING ) {
            _objectBackground.SetActive( true );
            _objectRank.SetActive( true );
            _objectRank.SendMessage( "SetText",
                GetRankText( _basic._rank ) );
        }
        else if( _basic._stateType == TopRankingStateType.TRST_RECORD ) {
            // In the record state only rank 1 gets the background, streak and previous season
            // label. Every record row shows its rank, with arena using its round title instead.
            if( _basic._rank == 1 ) {
                _objectBackground.SetActive( true );

                if( _basic._winningStreak > 0 ) {
                    _objectWinningStreak.SetActive( true );
                    // The streak is shown plus one, so a _winningStreak of 2 reads "x3"; a value
                    // of 0 shows nothing.
                    _objectWinningStreak.SendMessage( "SetText",
                        string.Format( "x{0}",
                            ( _basic._winningStreak + 1 ).ToString() ) );
                }

                _objectSeason.SetActive( true );
                // The "@" in the local text is replaced by the previous season number; for
                // example, season 7 puts "7" in its place.
                _objectSeason.SendMessage( "SetText",
                    LocalTextData.GetLocalText( 1966 )
                                 .Replace( "@",
                                     _basic._prevSeason.ToString() ) );
            }

            if( _basic._modeType == TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT ) {
                _objectRank.SetActive( true );
                _objectRank.SendMessage( "SetText",
                    GetArenaTonurmentRankTitle( _basic._rank ) );
            }
            else {
                _objectRank.SetActive( true );
                _objectRank.SendMessage( "SetText",
                    GetRankText( _basic._rank ) );
            }
        }
        else if( _basic._stateType == TopRankingStateType.TRST_BEFORE ) {
            // In the before state the background is always on, and the streak, rank and previous
            // season label follow the same rules as in the record case.
            _objectBackground.SetActive( true );

            if( _basic._winningStreak > 0 ) {
                _objectWinningStreak.SetActive( true );
                _objectWinningStreak.SendMessage( "SetText",
                    string.Format( "x{0}",
                        ( _basic._winningStreak + 1 ).ToString() ) );
            }

            if( _basic._modeType == TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT ) {
                _objectRank.SetActive( true );
                _objectRank.SendMessage( "SetText",
                    GetArenaTonurmentRankTitle( _basic._rank ) );
            }
            else {
                _objectRank.SetActive( true );
                _objectRank.SendMessage( "SetText",
                    GetRankText( _basic._rank ) );
            }

            _objectSeason.SetActive( true );
            _objectSeason.SendMessage( "SetText",
                LocalTextData.GetLocalText( 1966 )
                             .Replace( "@",
                                 _basic._prevSeason.ToString() ) );
        }
        else {
            // In the remaining states, arena rows add the change text next to the rank, and other
            // modes show the rank alone.
            if( _basic._modeType == TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT ) {
                _objectRank.SetActive( true );
                _objectRank.SendMessage( "SetText",
                    GetRankText( _basic._rank ) );

                _objectCahnge.SetActive( true );
                _objectCahnge.SendMessage( "SetText",
                    GetChangeString() );
            }
            else {
                _objectRank.SetActive( true );
                _objectRank.SendMessage( "SetText",
                    GetRankText( _basic._rank ) );
            }
        }

        CustomSortOptionChange();
    }

    /// <summary>
    /// Checks run in order: equal ranks first, then a previous rank of 0 as a new entry, then a
    /// rise or a fall. A rise from 10 to 4 puts 6 into the up text, and a fall from 4 to 10 puts 6
    /// into the down text. Because equality is tested first, 0 and 0 counts as equal rather than
    /// new.
    /// </summary>
    private string GetChangeString() {
        if( _basic._rank == _basic._prevRank ) {
            return string.Format( "{0}{1}[-]",
                _equalColor,
                LocalTextData.GetLocalText( 2555 ) );
        }

        var prevValue = _basic._prevRank;
        var currValue = _basic._rank;

        if( prevValue == 0 ) {
            return string.Format( "{0}{1}[-]",
                _newColor,
                LocalTextData.GetLocalText( 2556 ) );
        }

        if( prevValue > currValue ) {
            return string.Format( "{0}{1}[-]",
                _upColor,
                LocalTextData.GetLocalText( 2553 )
                             .Replace( "@",
                                 ( prevValue - currValue ).ToString() ) );
        }

        if( prevValue < currValue ) {
            return string.Format( "{0}{1}[-]",
                _downColor,
                LocalTextData.GetLocalText( 2554 )
                             .Replace( "@",
                                 ( currValue - prevValue ).ToString() ) );
        }

        return string.Empty;
    }

    /// <summary>
    /// Only ranks 1, 2, 4, 8 and 16 have titles. Any other rank, such as 3, gives the literal
    /// "none".
    /// </summary>
    private string GetArenaTonurmentRankTitle( int _rank ) {
        switch( _rank ) {
            case 1:
                return LocalTextData.GetLocalText( 1905 );
            case 2:
                return LocalTextData.GetLocalText( 1937 );
            case 4:
                return LocalTextData.GetLocalText( 470 );
            case 8:
                return LocalTextData.GetLocalText( 469 );
            case 16:
                return LocalTextData.GetLocalText( 468 );
            default:
                return "none";
        }
    }

    /// <summary>
    /// Used for every non-arena rank label; 0 is shown as "-" rather than "0".
    /// </summary>
    private string GetRankText( int _rank ) {
        if( _rank == 0 ) {
            return "-";
        }

        return _rank.ToString();
    }

    /// <summary>
    /// The arena layout applies only to season ranking rows in the current state in arena mode;
    /// every other row uses the default sort. Sort is then sent to this object so the labels
    /// rearrange with the new settings.
    /// </summary>
    private void CustomSortOptionChange() {
        if( _basic._uiType == TopRankingUIType.TRUT_SEASON_RANKING &&
            _basic._stateType == TopRankingStateType.TRST_CURRENT &&
            _basic._modeType == TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT ) {
            _sort._sortType    = _arenaSortType;
            _sort._startOffset = _arenaSortOffSet;
        }
        else {
            _sort._sortType    = _defaultSortType;
            _sort._startOffset = _defaultOffSet;
        }

        this.gameObject.SendMessage( "Sort" );
    }

    #endregion
}
