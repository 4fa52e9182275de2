/*
 * Shows the guild's members in a recycling scroll list. Awake creates seven item objects under
 * this object and hooks OnInitializeItem into the UIWrapContent on the same object.
 * SetMemberGridList rebuilds a sorted copy of the members, sets the wrap range to cover it and
 * resets child positions. The wrap content then calls OnInitializeItem to bind each visible slot
 * to a member by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildMemberGridList : MonoBehaviour {
    public  GameObject      _objectContain;
    public  GameObject      _objectPanel;

    private List<GameObject>        _itemList = new List<GameObject>();
    private List<GuildMemberBasic>  _itemSortList = new List<GuildMemberBasic>();
    private UIWrapContent           _uiWrapContent;

    /// <summary>
    /// Only this many item objects exist, whatever the member count. Scrolling reuses them.
    /// </summary>
    private int     _maxGridItem = 7;
    
    private void Awake()
    {
        _uiWrapContent = this.gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        Transform _tr = this.transform;

        for( int i = 0; i < _maxGridItem; ++i )
        {
            GameObject _obj         = (GameObject)Instantiate( Resources.Load( "Prefabs/GuildGUI/GuildMemberItem", typeof( GameObject ) ), Vector3.zero, Quaternion.identity );
            Transform _objTr        = _obj.transform;
            _objTr.parent           = _tr;
            _objTr.localScale       = Vector3.one;
            _objTr.localPosition    = Vector3.zero;

            // Each item gets _objectContain as the target for its events.
            _obj.SendMessage( "SetEventTrigger", _objectContain );
            _obj.SetActive( false );
            _itemList.Add( _obj );
        }
    }

    private void SetMemberGridList( GuildHomeBasic _homeBasic )
    {
        SortList( _homeBasic );
        // Real indices run from 0 downward. For example, 12 members give a range of -11 to 0. With
        // no members, minIndex becomes 1, above maxIndex.
        _uiWrapContent.minIndex = -( _itemSortList.Count-1 );
        _uiWrapContent.maxIndex = 0;
        this.gameObject.SendMessage( "ResetChildPositions" );
        if( _objectPanel ) _objectPanel.SendMessage( "Init" );
    }

    private void SortList( GuildHomeBasic _homeBasic )
    {
        // On null data the previous sorted list is kept, and SetMemberGridList still sets its
        // range from that old list.
        if( _homeBasic == null )
        {
            GameUtil.Log( "GuildMemberGridList SortList GuildHomeBasic null" );
            return;
        }

        _itemSortList.Clear();

        List< GuildMemberBasic > _memberBasicList               = _homeBasic.GetMemberBasicList();
        int _length                                             = _memberBasicList.Count;

        for( int i = 0; i < _length; ++i )
        {
            // The sort value is computed with the flag true. The management list passes false.
            SortUtil.SetGuildMemberSortValue( _memberBasicList[i], true );
            _itemSortList.Add( _memberBasicList[i] );
        }

        if( _itemSortList.Count > 0 )
        {
            _itemSortList.Sort( delegate( GuildMemberBasic x, GuildMemberBasic y )
            {
                // Sorts in ascending sort value. List.Sort is not stable, so members with equal
                // values may change order between rebuilds.
                return x.GetSortValue().CompareTo( y.GetSortValue() );
            } );
        }
    }

    private void OnInitializeItem( GameObject _objectGrid, int _wrapIndex, int _realIndex )
    {
        // Wrap callbacks that arrive while the list is inactive are ignored.
        if( this.gameObject.activeInHierarchy == false )
        {
            return;
        }

        int _length     = _itemSortList.Count;
        // A negative real index maps to a list position; for example, real index -3 binds member
        // 3. Slots past the end are hidden.
        int _index      = Mathf.Abs ( _realIndex );

        if( _index < _length )
        {
            _objectGrid.SetActive( true );
            _objectGrid.SendMessage( "SetMemberItem", _itemSortList[_index] );
        }
        else
        {
            _objectGrid.SetActive( false );
        }
    }
}
