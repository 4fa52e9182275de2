/*
 * Drives a recycled, scrolling list of a castle's defence history using NGUI's UIWrapContent.
 * Awake creates five row objects and routes row setup to OnInitializeItem. SetCastleLog swaps in a
 * castle's history list, sets the index range and scrolls back to the start. The wrap content then
 * asks OnInitializeItem to fill each row by index, hiding rows past the end of the history.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildWarsCastleLogItemList : MonoBehaviour
{
    public GameObject _objectPanel;
    public GameObject _objectEnmptyLog;
    UIWrapContent _uiWrapContent;
    List<SimpleGuildwarCastleHistory> _itemList;
    /// <summary>
    /// Row pool size; it is also the smallest index span, so the list always covers at least five
    /// slots.
    /// </summary>
    int _maxGridItem = 5;

    void Awake()
    {
        // Requires a UIWrapContent component on this same object.
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        Transform _parentTransform = gameObject.transform;
        for (int i = 0; i < _maxGridItem; i++)
        {
            GameObject _objectItem = Instantiate(Resources.Load("Prefabs/GuildGUI/GuildWarsCastleLogGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            Transform _parentItem = _objectItem.transform;

            _parentItem.parent = _parentTransform;
            _parentItem.localScale = Vector3.one;
            _parentItem.localPosition = Vector3.zero;
        }
    }

    void SetCastleLog(GuildWarCastleBasic _basic)
    {
        _itemList = _basic._defHistoryList;
        // Indices run from 0 down to a negative minimum. With 12 entries minIndex is -11; with 2
        // entries it is still -4, and the rows past the end are hidden in OnInitializeItem.
        _uiWrapContent.minIndex = -( Mathf.Max(_maxGridItem , _itemList.Count) - 1 );
        _uiWrapContent.maxIndex = 0;
        StartPosition(0);

        // An empty history also turns on the empty-log marker.
        if (_itemList.Count == 0)
            _objectEnmptyLog.SetActive(true);
        else
            _objectEnmptyLog.SetActive(false);
    }
    void StartPosition(int _position)         // 리스트의 첫번째 Item의 REALindex
    {
        gameObject.SendMessage("ResetChildPositions");                                         //추가된 Item들 정렬해준다

        if (_objectPanel)
        {
            _objectPanel.SendMessage("Init");                         //이동을 위한 값 재설정 하고 
            _objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));//정한 포지션으로 이동한다
        }

    }
    /// <summary>
    /// Relies on SetCastleLog having set _itemList first. Real indices run 0, -1, -2 and so on, so
    /// Abs maps -3 to list entry 3.
    /// </summary>
    void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if (!gameObject.activeInHierarchy)
            return;

        _objectGrid.SetActive(true);

        int _count = _itemList.Count;
        int _itemIndex = Mathf.Abs(_realIndex);

        if (_itemIndex < _count)
        {
            _objectGrid.SendMessage("SetData", _itemList[_itemIndex]);
        }
        else
        {
            _objectGrid.SetActive(false);
        }

    }
}
