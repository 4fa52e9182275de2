/*
 * Drives a UIWrapContent scroll list of battle log rows. Six row objects are created once in Awake
 * and recycled; each time the wrap content asks for a row, the row's real index is mapped to an
 * entry of the list given by SetBattleLog.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


public class GuildWarsBattleLogItemList : MonoBehaviour
{
    public GameObject _objectPanel;
    public GameObject _objectOwner;

    UIWrapContent _uiWrapContent;
    List<GuildwarBattleHistoryBasic> _itemList;
    int _maxGridItem = 6;

    void Awake()
    {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        for (int i = 0; i < _maxGridItem; ++i)
        {
            GameObject _gameObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/GuildGUI/GuildWarsBattleLogGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            Transform _transform = _gameObject.transform;
            _transform.parent = transform;
            _transform.localScale = Vector3.one;
            _transform.localPosition = Vector3.zero;
            _gameObject.SendMessage("SetEventTrigger", _objectOwner);
        }
    }

    void SetBattleLog(List<GuildwarBattleHistoryBasic> _list)
    {
        _itemList = _list;
        // Real indices run from 0 down to minIndex and cover at least six rows. Ten entries give
        // -9..0, and three entries give -5..0, where the extra rows are hidden.
        _uiWrapContent.minIndex = -(Mathf.Max(_maxGridItem,_itemList.Count) - 1);
        _uiWrapContent.maxIndex = 0;

        StartPosition(0);
    }

    void StartPosition(int _position)
    {
        gameObject.SendMessage("ResetChildPositions");

        if (_objectPanel)
        {
            _objectPanel.SendMessage("Init");
            // The panel offset is the position times the item size, so position 0 moves the panel
            // to the start.
            _objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
        }
    }

    void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if (gameObject.activeInHierarchy == false)
        {
            return;
        }

        if (_itemList == null)
        {
            return;
        }

        _objectGrid.SetActive(true);

        int _listCount = _itemList.Count;
        // Real index -4 maps to list entry 4, and indices at or past the list count deactivate the
        // row.
        int _setIndex = Mathf.Abs(_realIndex);

        if (_setIndex < _listCount)
        {
            _objectGrid.SetActive(true);
            _objectGrid.SendMessage("SetGuildwarBattleHistoryBasic", _itemList[_setIndex]);
        }
        else
        {
            _objectGrid.SetActive(false);
        }
    }
}
