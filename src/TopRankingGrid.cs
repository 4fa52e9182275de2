/*
 * Fills a recycled NGUI wrap list with ranking entries for one mode, showing either a chosen
 * season or the first-place list. Eight item objects are built once in Awake and reused, so the
 * number of entries only changes the wrap bounds, and OnInitializeDuelItem binds each visible slot
 * to an entry. Entries are read from ModeTopRankingManager. When a season's list is not cached
 * yet, SelectSeason requests it from the server and OnCompleteRequest reads it again. Each path
 * either tells the window the list is empty or calls UpdateAllItem, and item clicks come back
 * through ShowInfo to open guild or player details.
 */
using System.Collections.Generic;
using UnityEngine;

public class TopRankingGrid : MonoBehaviour {
    public GameObject _objectWindow;

    public GameObject _objectPanel;

    private UIWrapContent _uiWrapContent;

    /// <summary>
    /// Number of pooled item objects; the wrap content reuses these for any list length.
    /// </summary>
    private int _maxGridItem = 8;

    private List<ModeTopRankingBasic> _itemList;

    /// <summary>
    /// MAX is the starting value before an OnInit method sets the mode to show.
    /// </summary>
    private TopRankingModeType _type = TopRankingModeType.MAX;

    /// <summary>
    /// Season whose list is shown; SelectSeason and OnCompleteRequest both read the cache with it.
    /// </summary>
    private int _selectSeason;

    private void Awake() {
        _uiWrapContent = this.gameObject.GetComponent< UIWrapContent >();
        var grid = this.transform;
        for( int i = 0; i < _maxGridItem; i++ ) {
            var gridObject = Instantiate( Resources.Load( "Prefabs/TopRankingUI/TopRankingGridItem", typeof( GameObject ) ) as GameObject,
                Vector3.zero,
                Quaternion.identity );
            var trans = gridObject.transform;
            trans.parent        = grid;
            trans.localScale    = Vector3.one;
            trans.localPosition = Vector3.zero;
            // Makes this grid the click target of each item, so OnClickInfo sends ShowInfo back
            // here. Items start hidden until a slot is bound to an entry.
            gridObject.SendMessage( "SetEventTrigger", this.gameObject );
            gridObject.SetActive( false );
        }
    }

    #region - Init -

    /// <summary>
    /// Reached through SendMessage. It starts on the season that SeasonListTopNumber returns for
    /// the mode and shows that season's cached list.
    /// </summary>
    private void OnInitGrid( TopRankingModeType _modeType ) {
        _type = _modeType;
        _selectSeason = ModeTopRankingManager.SeasonListTopNumber( _type );
        _itemList = ModeTopRankingManager.GetModeTopRankingDictionary( ( int )_type,
            _selectSeason );

        if( _itemList == null ||
            _itemList.Count == 0 ) {
            _objectWindow.SendMessage( "SetEmptyRankingList",
                true );
        }
        else {
            UpdateAllItem();
        }
    }

    private void OnInit1stGrid( TopRankingModeType _modeType ) {
        _type = _modeType;
        _itemList = ModeTopRankingManager.GetModeTop1stRankingDictionary( ( int )_type );

        if( _itemList == null ||
            _itemList.Count == 0 ) {
            _objectWindow.SendMessage( "SetEmptyRankingList",
                true );
        }
        else {
            UpdateAllItem();
        }
    }

    private void SelectSeason( int _season ) {
        _selectSeason = _season;
        _itemList = ModeTopRankingManager.GetModeTopRankingDictionary( ( int )_type,
            _selectSeason );

        // A null list means the season is not cached yet, so a request is sent for the mode and
        // OnCompleteRequest redraws when it finishes. An empty list means the season loaded but
        // has no entries.
        if( _itemList == null ) {
            switch( _type ) {
                case TopRankingModeType.TRMT_RANK_DUEL:
                    WebServerModule.instance.Request( new DuelRankingListBySeasonRequest( _selectSeason,
                        OnCompleteRequest ) );
                    break;
                case TopRankingModeType.TRMT_RANK_NEW_STAR_DUEL:
                    WebServerModule.instance.Request( new NewStarDuelRankingListBySeasonRequest( _selectSeason,
                        OnCompleteRequest ) );
                    break;
                case TopRankingModeType.TRMT_RANK_GUILD_WAR:
                    WebServerModule.instance.Request( new GuildWarRankingListBySeasonRequest( _selectSeason,
                        OnCompleteRequest ) );
                    break;
                case TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT:
                    WebServerModule.instance.Request( new ArenaRankingListBySeasonRequest( _selectSeason,
                        OnCompleteRequest ) );
                    break;
            }
        }
        else if( _itemList.Count == 0 ) {
            _objectWindow.SendMessage( "SetEmptyRankingList",
                true );
        }
        else {
            UpdateAllItem();
        }
    }

    /// <summary>
    /// Reads the cache again after a request finishes. A list that is still null is shown as empty,
    /// so no second request is sent.
    /// </summary>
    private void OnCompleteRequest() {
        _itemList = ModeTopRankingManager.GetModeTopRankingDictionary( ( int )_type,
            _selectSeason );

        if( _itemList == null ||
            _itemList.Count == 0 ) {
            _objectWindow.SendMessage( "SetEmptyRankingList",
                true );
        }
        else {
            UpdateAllItem();
        }
    }

    private void UpdateAllItem() {
        _objectWindow.SendMessage( "SetEmptyRankingList",
            false );
        // The callback is assigned before the wrap content refreshes, so binding uses this grid's
        // current list.
        _uiWrapContent.onInitializeItem = OnInitializeDuelItem;
        // Real indices run from 0 down to -(Count - 1). For example, 5 entries give minIndex -4,
        // so the list covers slots 0 to -4.
        _uiWrapContent.minIndex         = -( _itemList.Count - 1 );
        _uiWrapContent.maxIndex         = 0;
        StartPosition( 0 );
        _uiWrapContent.UpdateAllItem();
    }

    /// <summary>
    /// Puts the children back in place and scrolls the panel by _position item sizes. With 0 the
    /// offset is 0, so the list starts at its first entry.
    /// </summary>
    private void StartPosition( int _position ) {
        this.gameObject.SendMessage( "ResetChildPositions" );

        if( _objectPanel ) {
            _objectPanel.SendMessage( "Init" );
            _objectPanel.SendMessage( "SetMovePanel",
                ( float )( _position * _uiWrapContent.itemSize ) );
        }
    }

    private void OnInitializeDuelItem( GameObject _objectGrid,
                                       int        _wrapIndex,
                                       int        _realIndex ) {
        // Skips binding while the grid is inactive in the hierarchy.
        if( !this.gameObject.activeInHierarchy ) {
            return;
        }

        if( _itemList == null ||
            _itemList.Count == 0 ) {
            return;
        }

        // Negative real indices map to list positions, so realIndex -3 shows _itemList[3]. Slots
        // past the end are hidden.
        var realIndex = Mathf.Abs( _realIndex );
        var listCount = _itemList.Count;

        if( realIndex < listCount ) {
            _objectGrid.SetActive( true );
            _objectGrid.SendMessage( "CreateModeTopRanking",
                _itemList[realIndex] );
        }
        else {
            _objectGrid.SetActive( false );
        }
    }

    #endregion

    /// <summary>
    /// Reached by SendMessage from an item click. For a guild war entry with no cached guild
    /// record, a placeholder holding only the index is created and cached, so the window always
    /// gets a record. The last argument is true for first-place entries. Other modes open the
    /// player card by index.
    /// </summary>
    private void ShowInfo( ModeTopRankingBasic _basic ) {
        if( _basic._modeType == TopRankingModeType.TRMT_RANK_GUILD_WAR ) {
            var guildHomeData = GuildManager.GetGuildHomeByIndex( _basic._index );  // 목록을 열어본 길드 데이터가 캐쉬에 있는지 확인
            if( guildHomeData == null ) {
                guildHomeData = new GuildHomeBasic( _basic._index,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    0,
                    0,
                    1,
                    0 );
                GuildManager.InsertGuildHome( guildHomeData,
                    false );
            }

            _objectWindow.SendMessage( "ShowGuildInfoByData",
                new ShowGuildInfoData( guildHomeData,
                    null,
                    _basic._uiType == TopRankingUIType.TRUT_1st_RANKING ) );
        }
        else {
            _objectWindow.SendMessage( "ShowPlayerInfoCard",
                _basic._index );
        }
    }
}
