/*
 * Shows a recycling scroll list of the guild members other than the current user, using the same
 * UIWrapContent pattern as the member list but with management items. SetManagementGrid stores the
 * guild data, rebuilds and sorts the list, and resets the wrap range. A placeholder with local
 * text 778 appears when no other members exist. UpdateGridList rebinds the visible slots without
 * rebuilding the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildMenagementGridList : MonoBehaviour {
    public  GameObject      _objectPanel;
    public  GameObject      _objectContain;
    public  GameObject      _objectEmpty;

    private GuildHomeBasic  _basic;
    private List<GameObject>        _itemList = new List<GameObject>();
    private List<GuildMemberBasic>  _itemSortList = new List<GuildMemberBasic>();
    private UIWrapContent           _uiWrapContent;

    /// <summary>
    /// Seven pooled item objects are reused for any member count.
    /// </summary>
    private int     _maxGridItem = 7;
    
    private void Awake()
    {
        _uiWrapContent = this.gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        Transform _tr = this.transform;

        for( int i = 0; i < _maxGridItem; ++i )
        {
            GameObject _obj         = (GameObject)Instantiate( Resources.Load( "Prefabs/GuildGUI/ManagementItem", typeof( GameObject ) ), Vector3.zero, Quaternion.identity );
            Transform _objTr        = _obj.transform;
            _objTr.parent           = _tr;
            _objTr.localScale       = Vector3.one;
            _objTr.localPosition    = Vector3.zero;

            _obj.SendMessage( "SetEventTrigger", _objectContain );
            _obj.SetActive( false );
            _itemList.Add( _obj );
        }
    }

    private void SetManagementGrid( GuildHomeBasic _data )
    {
        // SortList reads this stored data and has no null check of its own, so it needs this
        // assignment first.
        _basic = _data;
        SortList();
        // The range runs from -(count-1) to 0; for example, five other members give -4 to 0.
        _uiWrapContent.minIndex = -( _itemSortList.Count-1 );
        _uiWrapContent.maxIndex = 0;
        this.gameObject.SendMessage( "ResetChildPositions" );
        if( _objectPanel ) _objectPanel.SendMessage( "Init" );
    }

    private void SortList()
    {
        _itemSortList.Clear();

        List< GuildMemberBasic > _memberBasicList               = _basic.GetMemberBasicList();
        int _length                                             = _memberBasicList.Count;

        for( int i = 0; i < _length; ++i )
        {
            // The current user's own entry is skipped by matching its index with the user index.
            if( _memberBasicList[i].GetIndex() == UserDataManager.UserData.GetUserIndex() ) continue;

            // The flag false gives a different sort value than the member list, which passes true.
            SortUtil.SetGuildMemberSortValue( _memberBasicList[i], false );
            _itemSortList.Add( _memberBasicList[i] );
        }

        // The placeholder text is sent only when the placeholder is active in the hierarchy, which
        // also requires its parents to be active.
        _objectEmpty.SetActive( _itemSortList.Count == 0 );
        if( _objectEmpty.activeInHierarchy ) _objectEmpty.SendMessage( "SetText", LocalTextData.GetLocalText( 778 ) );

        if( _itemSortList.Count > 0 )
        {
            _itemSortList.Sort( delegate( GuildMemberBasic x, GuildMemberBasic y )
            {
                return x.GetSortValue().CompareTo( y.GetSortValue() );
            } );
        }
    }

    private void OnInitializeItem( GameObject _objectGrid, int _wrapIndex, int _realIndex )
    {
        if( this.gameObject.activeInHierarchy == false )
        {
            return;
        }

        int _length     = _itemSortList.Count;
        // A negative real index maps to a list position, so real index -2 binds the third entry.
        int _index      = Mathf.Abs ( _realIndex );

        if( _index < _length )
        {
            _objectGrid.SetActive( true );
            _objectGrid.SendMessage( "SetManagement", _itemSortList[_index] );
        }
        else
        {
            _objectGrid.SetActive( false );
        }
    }

    private void UpdateGridList()
    {
        // Rebinds the visible items against the current sorted list without rebuilding or
        // resorting it.
        _uiWrapContent.UpdateAllItem();
    }
}
