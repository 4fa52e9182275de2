/*
 * Lists the territory battle history in a recycled scrolling grid. Awake creates a fixed pool of
 * row objects under this object and wires UIWrapContent to OnInitializeItem. Each enable copies
 * and sorts the history, sets the scroll index range, resets positions and refreshes all rows.
 * Rows send their clicks here, and this object passes them on, with the selected record, to
 * _objectOwner.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class TerritoryLogInventory : MonoBehaviour {

    public GameObject _objectPanel;
    public GameObject _objectOwner;
    public GameObject _objectEmpty;

    private UIWrapContent _uiWrapContent;

    private List<GameObject> _itemList                      = new List<GameObject>();
    private List<TerritoryHistoryBasic> _itemSortList       = new List<TerritoryHistoryBasic>();

    /// <summary>
    /// Size of the row pool. Rows are reused for different records as the list scrolls.
    /// </summary>
    private int _maxGridItem = 7;

    private void Awake() {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        Transform _transform = gameObject.transform;

        //< 그리드 생성
        for(int i = 0; i < _maxGridItem; i++) {
            GameObject _logGridObject = Instantiate(Resources.Load("Prefabs/TerritorialGUI/TerritoryLogGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
            Transform _logGridTransform = _logGridObject.transform;

            _logGridTransform.parent        = _transform;
            _logGridTransform.localScale    = Vector3.one;
            _logGridTransform.localPosition = Vector3.zero;
            // Makes each row send its click events back to this object.
            _logGridObject.SendMessage("SetEventTrigger", gameObject);

            _itemList.Add(_logGridObject);
        }
        //> 그리드 생성

        _objectOwner.SendMessage("AddIgnoreObjectList", _itemList);

    }

    private void OnEnable() {
        SortItemList();
    }

    private void SortItemList() {
        _itemSortList.Clear();

        List<TerritoryHistoryBasic> _historyBasicList = TerritorialHistoryManager.GetHistoryList();
        for(int i = 0; i < _historyBasicList.Count; i++) {
            _itemSortList.Add(_historyBasicList[i]);
        }

        if(_itemSortList.Count > 0) {
            _objectEmpty.SetActive(false);
            // Orders records from the highest sort point to the lowest.
            _itemSortList.Sort((TerritoryHistoryBasic x, TerritoryHistoryBasic y) => {
                return y.GetSortPoint().CompareTo(x.GetSortPoint());
            });
        } else {
            _objectEmpty.SetActive(true);
        }

        // Real indexes run from 0 downward, so ten records give a range of -9 to 0.
        _uiWrapContent.minIndex = -(_itemSortList.Count - 1);
        _uiWrapContent.maxIndex = 0;

        gameObject.SendMessage("ResetChildPositions");

        if(_objectPanel) {
            _objectPanel.SendMessage("Init");
        }

        UpdateGridItem();

    }

    private void UpdateGridItem() {
        _uiWrapContent.UpdateAllItem();
    }

    private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex) {
        if(!gameObject.activeInHierarchy)
            return;

        // A negative real index maps to a list position, so real index -3 shows record 3.
        // Positions past the end hide the row, which hides every row when the history is empty.
        int _sortIndex  = Mathf.Abs(_realIndex);
        int _listCount  = _itemSortList.Count;

        if(_sortIndex < _listCount) {
            _objectGrid.SetActive(true);
            _objectGrid.SendMessage("SetLogGrid", _itemSortList[_sortIndex]);
        } else {
            _objectGrid.SetActive(false);
        }

    }

    private void SetTerritoryHistoryBasic(TerritoryHistoryBasic _basic) {
        _objectOwner.SendMessage("SetTerritoryHistoryBasic", _basic);
    }

    private void AddIgnoreObjectList(List<GameObject> _objectList) {
        _objectOwner.SendMessage("AddIgnoreObjectList", _objectList);
    }


    private void OnClickRevenge() {
        _objectOwner.SendMessage("OnClickRevenge");
    }

    private void OnClickBattleReview() {
        // Passed on under a different message name, OnBattleReview.
        _objectOwner.SendMessage("OnBattleReview");
    }


}
