/*
 * Lists the other members of the player's guild, one per row, for a master handover. It uses seven
 * pooled ManagementItem rows in a UIWrapContent, and each row gets _objectContain as its event
 * trigger in Awake. OnEnable reloads the guild, rebuilds and sorts the member list without the
 * player, resets the wrap range to fit, and reinitializes the drag panel. OnInitializeItem then
 * sends each row its member.
 */
using UnityEngine;
using System.Collections.Generic;

// 한 줄에 한명씩 보여지는 리스트로 부터 스크롤을 통해서 다음 리스트의 정보를 보여준다. 
public class GuildMasterChangeGridList : MonoBehaviour
{
    public GameObject _objectPanel;              // 전체 Drag Panel 
    public GameObject _objectContain;

    int _maxGridItem = 7;

    UIWrapContent _uiWrapContent;

    GuildHomeBasic _basic;
    List<GuildMemberBasic> _itemSortList = new List<GuildMemberBasic>();
    List<GameObject> _itemList = new List<GameObject>();    // 선택 셋팅을 위한 데이터.

    void Awake()
    {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        Transform cacheTransform = transform;
        for (int i = 0; i < _maxGridItem; ++i)
        {
            GameObject item = Instantiate(Resources.Load("Prefabs/GuildGUI/ManagementItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

            Transform itemTransform = item.transform;
            itemTransform.parent = cacheTransform;
            itemTransform.localScale = Vector3.one;
            itemTransform.localPosition = Vector3.zero;

            item.SendMessage("SetEventTrigger", _objectContain);
            item.SetActive(false);

            _itemList.Add(item);
        }
    }

    void OnEnable()
    {
        // SortList reads this result without a null check, so this list expects the player to be
        // in a guild.
        _basic = GuildManager.GetMyGuildHomeInfo();

        SortList();

        // With n other members the real indices run from -(n-1) to 0; for example, 5 members give
        // -4..0.
        _uiWrapContent.minIndex = -(_itemSortList.Count - 1);
        _uiWrapContent.maxIndex = 0;

        gameObject.SendMessage("ResetChildPositions");
        if (_objectPanel)
        {
            _objectPanel.SendMessage("Init");
        }
    }

    void SortList()
    {
        _itemSortList.Clear();
        List<GuildMemberBasic> memberBasicList = _basic.GetMemberBasicList();
        for (int i = 0, max = memberBasicList.Count; i < max; ++i)
        {
            // 인덱스가 자신과 같으면 넘어감.
            if (memberBasicList[i].GetIndex() == UserDataManager.UserData.GetUserIndex())
                continue;

            // Each member's sort key is set here before the sort below reads it through
            // GetSortValue.
            SortUtil.SetGuildMemberSortValue(memberBasicList[i], false);
            _itemSortList.Add(memberBasicList[i]);
        }

        if (_itemSortList.Count > 0)
        {
            // Sorts ascending by sort value; List.Sort is not stable, so members with equal keys
            // may change order.
            _itemSortList.Sort(delegate(GuildMemberBasic x, GuildMemberBasic y)
            {
                return x.GetSortValue().CompareTo(y.GetSortValue());
            });
        }
    }

    void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if (!gameObject.activeInHierarchy)
            return;

        int maxListCount = _itemSortList.Count;
        // Abs turns the negative real index back into a list position.
        int currentListIndex = Mathf.Abs(_realIndex);

        if (currentListIndex < maxListCount)
        {
            _objectGrid.SetActive(true);
            _objectGrid.SendMessage("SetMasterChangeMember", _itemSortList[currentListIndex]);
        }
        else
            _objectGrid.SetActive(false);
    }
}
