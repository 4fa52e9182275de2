/*
 * Shows another guild's members in a recycled scrolling list. Awake builds nine hidden member rows
 * under this object and hooks the wrap content's callback. SetOtherGuildInfoGrid arrives by
 * message: it stores the guild, rebuilds the sorted member list and resets scrolling. The wrap
 * content then calls OnInitializeItem for each visible row, which maps the row's index into the
 * sorted list and either fills the row or hides it. SortList must run before the index range is
 * set, because the range comes from the sorted count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/*******************************************************************************
 * 
 * @file	OtherGuildInfoGridList.cs
 * @brief	다른 길드 정보의 그리드를 관리하는 클래스.
 *******************************************************************************/
public class OtherGuildInfoGridList : MonoBehaviour 
{
    public GameObject _objectPanel;
    public GameObject _objectParent;

    private UIWrapContent                _uiWrapContent;
    private GuildHomeBasic               _basic;

    private List<GameObject>             _itemList       = new List<GameObject>();
    private List<GuildMemberBasic>       _itemSortList   = new List<GuildMemberBasic>();
    /// <summary>
    /// Only this many row objects exist, and the wrap content reuses them as the list scrolls, so a
    /// guild with more members than rows can still show every member.
    /// </summary>
    private int                          _maxGridItem    = 9;

    #region MonoBehaviour

    private void Awake()
    {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        Transform parent = transform;

        for (int i = 0; i < _maxGridItem; ++i)
        {
            GameObject resourcesObject  = UnityEngine.Object.Instantiate( Resources.Load( "Prefabs/GuildGUI/GuildMemberItem", typeof( GameObject ) ) as GameObject , Vector3.zero , Quaternion.identity ) as GameObject;
            Transform resourceTransform = resourcesObject.transform;

            resourceTransform.parent        = parent;
            resourceTransform.localScale    = Vector3.one;
            resourceTransform.localPosition = Vector3.zero;

            // Each row sends its events to _objectParent rather than to this list.
            resourcesObject.SendMessage("SetEventTrigger", _objectParent);

            resourcesObject.SetActive(false);

            _itemList.Add(resourcesObject);
        }
    }
    #endregion MonoBehaviour

    /** @brief  다른 길드 정보의 그리드를 설정합니다. */
    private void SetOtherGuildInfoGrid( GuildHomeBasic _data )  
    {
        _basic = _data;

        SortList();

        // The wrap content counts down from zero. With 5 members the range is -4 to 0, and
        // OnInitializeItem turns each negative index back into 0 to 4 with Mathf.Abs.
        _uiWrapContent.minIndex = -(_itemSortList.Count -1);
        _uiWrapContent.maxIndex = 0;

        gameObject.SendMessage("ResetChildPositions");

        if( _objectPanel )
        {
            _objectPanel.SendMessage( "Init" );
        }
    }

    // 길드의 멤버를 정렬하기 위한 Value 설정
    private void SortList()
    {
        _itemSortList.Clear();

        List<GuildMemberBasic> memberList = _basic.GetMemberBasicList();

        for (int i = 0, max = memberList.Count; i < max; ++i)
        {
            // Each member's sort value is recomputed just before sorting, so the order follows the
            // member's current data.
            SortUtil.SetGuildMemberSortValue(memberList[i], false);
            _itemSortList.Add(memberList[i]);
        }

        if( 0 < _itemSortList.Count )
        {
            // Members are sorted ascending by sort value, so a member with value 2 appears above
            // one with value 7.
            _itemSortList.Sort( delegate( GuildMemberBasic x , GuildMemberBasic y ) {
                return x.GetSortValue().CompareTo( y.GetSortValue() ); 
            });
        }
    }

    /** 컨텐츠 아이템이 설정되었을 때 발생하는 콜백 */
    private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        // Early exit. OnInitializeItem is already pending but we're not active
        if (!this.gameObject.activeInHierarchy)
            return;

        int dataCount = _itemSortList.Count;
        int realIndex = Mathf.Abs(_realIndex);

        // Rows past the end of the list are hidden rather than filled. This includes every row
        // when the guild has no members.
        if (realIndex < dataCount)
        {
            _objectGrid.SetActive(true);
            _objectGrid.SendMessage("SetOtherMemberItem", _itemSortList[realIndex]);
        }
        else
        {
            _objectGrid.SetActive(false);
        }
    }
}
