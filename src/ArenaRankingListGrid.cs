/*
 * Runs a recycled scrolling list of arena top rankings. Awake pools eight row prefabs under the
 * UIWrapContent and makes this object their event target. OnEnable reloads the list and resets the
 * scroll. OnInitializeItem then fills whichever pooled row the wrap content moves into view.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaRankingListGrid : MonoBehaviour
{
    public GameObject _objectPanel;

    public GameObject _objectEmptyMessage;
    
    UIWrapContent _uiWrapContent;
    List<ArenaRankingDataBasic> _rankingList;
    int _maxGridItem = 8;

    void Awake()
    {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;
        
        Transform myTransform = transform;
        for ( int i = 0; i < _maxGridItem; i++ )
        {
            GameObject _object = Instantiate( Resources.Load( "Prefabs/ArenaGUI/ArenaRankingListItem", typeof(GameObject) ) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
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
        _rankingList = ArenaManager.GetArenaTopRankingList();
        _objectEmptyMessage.SetActive( _rankingList.Count == 0 );
        
        // Real indices run from 0 down to -(Count-1). With 20 entries minIndex is -19, and
        // OnInitializeItem maps index -7 back to list position 7 with Mathf.Abs.
        _uiWrapContent.minIndex = -(_rankingList.Count-1);
        _uiWrapContent.maxIndex = 0;

        StartPosition( 0 );
    }

    void StartPosition( int _position )
    {
        gameObject.SendMessage( "ResetChildPositions" );
        if ( _objectPanel )
        {
            _objectPanel.SendMessage( "Init" );
            _objectPanel.SendMessage( "SetMovePanel", (float)(_position * _uiWrapContent.itemSize) );
        }
    }

    void OnInitializeItem( GameObject _objectGrid, int _wrapIndex, int _realIndex )
    {
        // Rows reported while this grid is inactive in the hierarchy are left as they are.
        if ( gameObject.activeInHierarchy == false )
            return;

        int _mathIndex = Mathf.Abs( _realIndex );
        int _rankingCount = _rankingList.Count;

        // Indices past the end of the list hide the pooled row instead of filling it.
        if ( _mathIndex < _rankingCount )
        {
            _objectGrid.SetActive( true );
            _objectGrid.SendMessage( "CreateTypeItem", _rankingList[_mathIndex] );
        }
        else
        {
            _objectGrid.SetActive( false );
        }
    }
}
