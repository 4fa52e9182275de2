/*
 * Lists the seasons of a ranking mode in an NGUI wrap list of eleven pooled buttons and tracks
 * which season is selected. OnInitGrid loads the season numbers and the starting selection, and
 * OnInitializeItem binds each slot. A click routed back to SelectSeasonItem re-highlights every
 * slot and tells the owner window which season to show.
 */
using UnityEngine;

public class TopRankingSeasonGrid : MonoBehaviour {
    public GameObject _objectPanel;

    public GameObject _ownerWindow;

    private UIWrapContent _uiWrapContent;

    /// <summary>
    /// Also the smallest number of slots the wrap list covers, even when there are fewer seasons.
    /// </summary>
    private int _maxGridItem = 11;

    private int           _currentSelect;
    private System.Collections.Generic.List< int > _createList;

    private TopRankingModeType _type = TopRankingModeType.MAX;

    private void Awake() {
        _uiWrapContent = this.gameObject.GetComponent< UIWrapContent >();
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        var grid = this.transform;

        for( int i = 0; i < _maxGridItem; i++ ) {
            var gridObject = Instantiate( Resources.Load( "Prefabs/TopRankingUI/TopRankingSeasonGridItem", typeof( GameObject ) ) as GameObject,
                Vector3.zero,
                Quaternion.identity );
            var trans = gridObject.transform;
            trans.parent        = grid;
            trans.localScale    = Vector3.one;
            trans.localPosition = Vector3.zero;
            gridObject.SendMessage( "SetEventTrigger", this.gameObject );
            // Init leaves each new button blank, with season 0, until a slot is bound to it.
            gridObject.SendMessage( "Init" );
        }
    }

    #region - Init -

    private void OnInitGrid( TopRankingModeType _modeType ) {
        _type          = _modeType;
        _currentSelect = ModeTopRankingManager.SeasonListTopNumber( _type );
        _createList    = ModeTopRankingManager.GetModeSeasonList( ( int )_type );

        // The bounds cover at least _maxGridItem slots. For example, 3 seasons give minIndex -10,
        // and slots past the list are cleared with Init.
        _uiWrapContent.minIndex = -( Mathf.Max( _createList.Count,
                                         _maxGridItem ) -
                                     1 );
        _uiWrapContent.maxIndex = 0;
        StartPosition( 0 );
    }

    private void StartPosition( int _position ) {
        this.gameObject.SendMessage( "ResetChildPositions" );

        if( _objectPanel ) {
            _objectPanel.SendMessage( "Init" );
            _objectPanel.SendMessage( "SetMovePanel",
                ( float )( _position * _uiWrapContent.itemSize ) );
        }
    }

    private void OnInitializeItem( GameObject _objectGrid,
                                   int        _wrapIndex,
                                   int        _realIndex ) {
        if( !this.gameObject.activeInHierarchy ) {
            return;
        }

        var realId = Mathf.Abs( _realIndex );
        var count  = _createList.Count;

        _objectGrid.SetActive( true );

        if( realId < count ) {
            // The type is sent before the season because SetSeason builds its label from the
            // stored type.
            _objectGrid.SendMessage( "SetType",   _type );
            _objectGrid.SendMessage( "SetSeason", _createList[realId] );

            _objectGrid.SendMessage( "OnSelectSeason",
                _currentSelect );
        }
        else {
            _objectGrid.SendMessage( "Init" );
        }
    }

    #endregion

    /// <summary>
    /// Redraws all slots so only the new selection is highlighted, then forwards the season to the
    /// owner window.
    /// </summary>
    private void SelectSeasonItem( int _selectSeason ) {
        _currentSelect = _selectSeason;
        _uiWrapContent.UpdateAllItem();

        _ownerWindow.SendMessage( "SelectSeason",
            _currentSelect );
    }
}
