/*
 * Lists guild reward entries with a fixed pool of seven items, positioned by hand instead of
 * through a wrap component. It talks to a scroll component on the same object with the messages
 * "SetGridMax", "SetMaxScroll" and "UpdateScroll". UpdateCurrentScroll receives the new first row,
 * moves the pool to it and calls UpdateGridItem. UpdateGridItem binds consecutive entries from
 * that row and marks the entry whose level equals the guild's current level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuildRewardGridList : MonoBehaviour {
    public  GameObject      _objectPanel;
    public  GameObject      _objectMyGuild;

    private List< GuildInfoBasic >     _guildInfoBasicList;

    private int     _scrollCurrent = 0;
    private int     _guildLevel = 0;

    private ArrayList _itemList = new ArrayList();
    private int     _maxGridItem = 7;
    /// <summary>
    /// Entries per row; the first bound entry is the scroll row times this value.
    /// </summary>
    private int     _itemInMaxItem = 1;
    /// <summary>
    /// Negative so rows stack downward; row 3 sits at y = -234.
    /// </summary>
    private float   _gridItemHeight = -78.0f;

    private void Awake()
    {
        Transform _tr = this.transform;

        for( int i = 0; i < _maxGridItem; ++i )
        {
            GameObject _obj         = (GameObject)Instantiate( Resources.Load( "Prefabs/GuildGUI/RewardItem", typeof( GameObject ) ), Vector3.zero, Quaternion.identity );
            Transform _objTr        = _obj.transform;
            _objTr.parent           = _tr;
            _objTr.localScale       = Vector3.one;
            _objTr.localPosition    = new Vector3( 0.0f, (i*_gridItemHeight), 0.0f );

            _obj.SendMessage( "SetEventTrigger", _objectMyGuild );
            _obj.SetActive( false );
            _itemList.Add( _obj );
        }

        this.gameObject.SendMessage( "SetGridMax", _maxGridItem );
        this.gameObject.SendMessage( "SetMaxScroll", GuildInfoData.GetListCount() );
    }

    private void OnEnable()
    {
        GuildHomeBasic _myGuildHome = GuildManager.GetMyGuildHomeInfo();
        // The guild level is read again on each enable and decides which entry is highlighted.
        _guildLevel         = _myGuildHome.GetLevel();

        if( _objectPanel ) _objectPanel.SendMessage( "Init" );
        this.gameObject.SendMessage( "SetMaxScroll", GuildInfoData.GetListCount() );

        _guildInfoBasicList = GuildInfoData.GetGuildInfoBasicList();

        // Every enable returns the list to its first row.
        _scrollCurrent      = 0;
        this.gameObject.SendMessage( "UpdateScroll", _scrollCurrent );
    }

    private void OnDisable()
    {
        foreach( GameObject _objectGrid in _itemList )
        {
            _objectGrid.SetActive ( false );
        }
    }

    private void UpdateCurrentScroll( int _scrollNew )
    {
        _scrollCurrent = _scrollNew;

        foreach( GameObject _objectGrid in _itemList )
        {
            // The local copy is post-incremented, so with a new row of 4 the seven items sit at
            // rows 4 to 10, from y = -312 to y = -780.
            _objectGrid.transform.localPosition = new Vector3( 0.0f, ( _scrollNew++ * _gridItemHeight ), 0.0f );
        }

        UpdateGridItem();
    }

    private void UpdateGridItem()
    {
        // For example, scroll row 4 binds entries 4 onward, and items past the list count are
        // hidden.
        int _curPosition       = _scrollCurrent * _itemInMaxItem;
        // The count comes from GuildInfoData, while the entries come from the list cached in
        // OnEnable.
        int _max               = GuildInfoData.GetListCount();

        foreach( GameObject _objectGrid in _itemList )
        {
            if( _curPosition < _max )
            {
                _objectGrid.SetActive( true );
                _objectGrid.SendMessage( "SetRewardItem", _guildInfoBasicList[_curPosition] );

                // Only the entry for the current guild level is offered as claimable.
                if( _guildInfoBasicList[_curPosition]._guildLevel == _guildLevel )
                {
                    _objectGrid.SendMessage( "SetRewardState", true );
                }
                else
                {
                    _objectGrid.SendMessage( "SetRewardState", false );
                }
                ++_curPosition;
            }
            else
            {
                _objectGrid.SetActive( false );
            }
        }
    }
}
