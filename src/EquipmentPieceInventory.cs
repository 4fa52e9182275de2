/*
 * Lists upgrade rune pieces in a recycled grid of five per row and tracks one selected piece.
 * Awake loads the code list once and fixes the scroll range from it. OnEnable selects the first
 * piece and scrolls to the top. Rows report selections back here: OnGridItemSelect stores the
 * code, refreshes every row so the highlight follows, and forwards the choice to _ownerWindow.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 파편 인벤토리.
/// </summary>
public class EquipmentPieceInventory : MonoBehaviour
{
    public GameObject _objectPanel;                                         // 패널 오브젝트
    public GameObject _ownerWindow;                                         // 소유자 윈도우

    UIWrapContent _uiWrapContent;                                           // 리스트
    public int _maxGridItem = 5;                                            // 기본으로 생성할 아이템 그리드 갯수
    public int _itemInMaxItem = 5;                                          // 설정된 아이템 생성 갯수

    private List<int> _resourceItemCodeList = new List<int>();              // 파편 데이터 정보 리스트
    private int _selectItemCode = -1;                                       // 선택된 아이템 코드

    void Awake()
    {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = this.OnInitializeItem;

        Transform _trans = gameObject.transform;

        for (int i = 0; i < _maxGridItem; ++i)
        {
            GameObject _object = Instantiate(Resources.Load("Prefabs/CharEquipmentWindow/EquipPieceGridItem_x5", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            Transform _gridTransform = _object.transform;
            _gridTransform.parent = _trans;
            _gridTransform.localScale = Vector3.one;
            _gridTransform.localPosition = Vector3.zero;

            // Rows report selections to this object rather than to the owner window, so the grid
            // refreshes before the owner is told.
            _object.SendMessage("SetEventTrigger", this.gameObject);
        }

        ResourcesData.GetResourceCodeListByResourcesType((int)ResourceType.RT_UPGRADE_RUNE, ref _resourceItemCodeList);

        _uiWrapContent.maxIndex = 0;
        // Rows rounded up, minus one. For example, 12 codes give (12 + 4) / 5 - 1 = 2, so minIndex
        // is -2 and rows 0, -1 and -2 exist.
        _uiWrapContent.minIndex = -((_resourceItemCodeList.Count + (_itemInMaxItem - 1)) / _itemInMaxItem - 1);
    }

    void OnEnable()
    {
        // 리스트의 첫번째 파편 설정
        if (_resourceItemCodeList.Count > 0)
            OnGridItemSelect(ResourcesData.GetResourcesBasicByCode(_resourceItemCodeList[0]));
        else
            _selectItemCode = 0;

        StartPosition(0);
    }

    void StartPosition(int _position)
    {
        gameObject.SendMessage("ResetChildPositions");
        if (_objectPanel)
        {
            _objectPanel.SendMessage("Init");
            _objectPanel.SendMessage("SetMovePanel", (float)_position * _uiWrapContent.itemSize);
        }
    }

    void UpdateGridItem()
    {
        _uiWrapContent.UpdateAllItem();
    }

    /// <summary>
    /// 아이템 생성 로직.
    /// </summary>
    /// <param name="_objectGrid">그리드 오브젝트</param>
    /// <param name="_wrapIndex">Warp 인덱스</param>
    /// <param name="_realIndex">실제 인덱스</param>
    void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if (gameObject.activeInHierarchy == false)
            return;

        int _curCount = Mathf.Abs(_realIndex) * _itemInMaxItem;
        int _lengthCount = _itemInMaxItem;
        // The last row is clipped to the codes that remain. For example, with 12 codes row -2
        // starts at 10; since 10 + 5 >= 12, only GetRange(10, 2) is passed.
        if (_curCount + _lengthCount >= _resourceItemCodeList.Count)
            _lengthCount = _resourceItemCodeList.Count - _curCount;

        if (_lengthCount == 0)
            _objectGrid.SetActive(false);
        else
        {
            _objectGrid.SetActive(true);
            _objectGrid.SendMessage("SelectItemCode", _selectItemCode);
            _objectGrid.SendMessage("SetPieceItemList", _resourceItemCodeList.GetRange(_curCount, _lengthCount));
        }
    }

    void OnGridItemSelect(ResourcesBasic _resourceBasic)
    {
        _selectItemCode = _resourceBasic._code;
        UpdateGridItem();
        _ownerWindow.SendMessage("OnGridItemSelect", _resourceBasic);
    }
}
