/*
 * Runs the recycled scrolling list for duel or new-star duel top rankings. Awake pools eight row
 * prefabs under the UIWrapContent and makes this object their event target. OnEnable uses
 * BattlePlayManager's current mode to pick the ranking list and the matching initialise callback,
 * sets the index range and resets the scroll. The wrap content then calls that callback for each
 * row it moves into view, and the callback maps the negative real index to a list position.
 */
using UnityEngine;
using System.Collections.Generic;

public class DuelRankingListGrid : MonoBehaviour {

    public GameObject _objectPanel;

    UIWrapContent _uiWrapContent;
    List<DuelRankingDataBasic> _duelRankingList;
    List<NewStarDuelRankingDataBasic> _newStarDuelRankingList;
    int _maxGridItem = 8;

    void Awake()
    {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();

        Transform myTransform = transform;
        for ( int i = 0; i < _maxGridItem; i++ )
        {
            GameObject _object = Instantiate( Resources.Load( "Prefabs/DuelGUI/DuelRankingListItem", typeof( GameObject ) ) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
            Transform _transform = _object.transform;
            _transform.parent = myTransform;
            _transform.localScale = Vector3.one;
            _transform.localPosition = Vector3.zero;

            _object.SendMessage( "SetEventTrigger", gameObject );
            _object.SetActive( false );
        }
    }

    void OnEnable()
    {
        if ( BattlePlayManager.IsDuelBattleMainMode() )
        {
            _duelRankingList = DuelModeManager.GetDuelTopRankingList();
            _uiWrapContent.minIndex = -(_duelRankingList.Count - 1);
            // The callback is assigned here rather than in Awake because it depends on the mode
            // when the grid is enabled. In any other mode the list, minIndex and callback keep
            // what they held before.
            _uiWrapContent.onInitializeItem = OnInitializeDuelItem;
        }
        else if ( BattlePlayManager.IsNewStarDuelMainMode() )
        {
            _newStarDuelRankingList = NewStarDuelManager.GetDuelTopRankingList();
            _uiWrapContent.minIndex = -(_newStarDuelRankingList.Count - 1);
            _uiWrapContent.onInitializeItem = OnInitializeNewStarDuelItem;
        }

        // Real indices run from 0 down to minIndex. With 30 entries minIndex is -29, and the
        // callback maps index -12 to list position 12 with Mathf.Abs.
        _uiWrapContent.maxIndex = 0;

        StartPosition( 0 );
    }

    void StartPosition( int _position )
    {
        // Child positions are reset before the panel is reinitialised and moved by _position times
        // the item size, so 0 gives an offset of 0.
        gameObject.SendMessage( "ResetChildPositions" );
        if ( _objectPanel )
        {
            _objectPanel.SendMessage( "Init" );
            _objectPanel.SendMessage( "SetMovePanel", (float)( _position * _uiWrapContent.itemSize ) );
        }
    }

    void OnInitializeDuelItem( GameObject _objectGrid, int _wrapIndex, int _realIndex )
    {
        if ( gameObject.activeInHierarchy == false )
            return;

        int _mathIndex = Mathf.Abs( _realIndex );
        int _rankingCount = _duelRankingList.Count;

        if ( _mathIndex < _rankingCount )
        {
            _objectGrid.SetActive( true );
            _objectGrid.SendMessage( "CreateTypeItemDuel", _duelRankingList[_mathIndex] );
        }
        else
        {
            _objectGrid.SetActive( false );
        }
    }

    void OnInitializeNewStarDuelItem( GameObject _objectGrid, int _wrapIndex, int _realIndex )
    {
        if ( gameObject.activeInHierarchy == false )
            return;

        int _mathIndex = Mathf.Abs( _realIndex );
        int _rankingCount = _newStarDuelRankingList.Count;

        if ( _mathIndex < _rankingCount )
        {
            _objectGrid.SetActive( true );
            _objectGrid.SendMessage( "CreateTypeItemNewStarDuel", _newStarDuelRankingList[_mathIndex] );
        }
        else
        {
            _objectGrid.SetActive( false );
        }
    }
}
