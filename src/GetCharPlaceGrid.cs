/*
 * Pooled scrolling list of the places where a character can be obtained. Awake creates seven
 * hidden item objects. SetPlaceListByCode loads the entries and asks the scroll logic on this
 * object to reset. UpdateCurrentScroll moves the pool to a scroll step and UpdateGridItem maps
 * entries onto it. The result window from SetResultWindowObject decides the button mode sent to
 * each visible item.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetCharPlaceGrid : MonoBehaviour
{
    public GameObject _objectGetCharPlaceWindow;
    public GameObject _objectPanel;
    public GameObject _objectNullLabel;

    private GameObject _objectResult;
    // 원본
    private List<CharGetPlaceBasic> _basicList;
    // 보여지는 리스트
    private List<GameObject> _itemList = new List<GameObject>();

    // 스크롤
    private int _scrollCurrent;         // 현재 스크롤

    void Awake()
    {
        Transform objTraGrid = transform;
        for (int i = 0; i < _maxGridItem; ++i)
        {
            GameObject _item = Instantiate(Resources.Load("Prefabs/CharacterViewerGetCharPlaceWindow/PlaceListItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
            Transform objTraItem = _item.transform;
            objTraItem.parent = objTraGrid;
            objTraItem.localScale = Vector3.one;
            // Items stack downward 82 units apart, so item 2 sits at y -164.
            objTraItem.localPosition = new Vector3(0.0f, i * _gridItemHeight, 0.0f);

            _item.SendMessage("SetEventTrigger", _objectGetCharPlaceWindow);
            _item.SetActive(false);

            _itemList.Add(_item);
        }

        gameObject.SendMessage("SetGridMax", _maxGridItem);
        _scrollCurrent = 0;
    }

    // 스크롤하는 데이터에서 획득처 창만 받아옴
    void SetResultWindowObject(GameObject _object)
    {
        _objectResult = _object;
    }

    void SetPlaceListByCode(int _code)
    {
        if (_objectPanel)
        {  // 각 아이템에 명령이 겹쳐서 우선 한개만 활성화
            _objectPanel.SendMessage("Init");
        }

        _basicList = CharGetPlaceData.GetCharGetPlaceBasicListByCharCode(_code);
        // An empty list hides every pooled item and shows the null label, leaving the scroll state
        // untouched.
        if (_basicList.Count == 0)
        {  // 아이템이 하나도 없을 때
            _objectNullLabel.SetActive(true);
            foreach (GameObject _item in _itemList)
            {
                _item.SetActive(false);
            }
            return;
        }
        _objectNullLabel.SetActive(false);

        // 테이블 갱신하고
        gameObject.SendMessage("SetMaxScroll", _basicList.Count);

        // 그리드 갱신시키고
        _scrollCurrent = 0;
        // The scroll position returns to the top for each new code.
        gameObject.SendMessage("UpdateScroll", _scrollCurrent);
    }

    // 현재 순번 위치로 이동
    void UpdateCurrentScroll(int _scrollNew)
    {
        _scrollCurrent = _scrollNew;
        foreach (GameObject _item in _itemList)
        {
            // Item k moves to (scroll + k) × -82, so scroll 3 puts item 0 at -246 and item 1 at
            // -328.
            _item.transform.localPosition = new Vector3(0.0f, _scrollNew++ * _gridItemHeight, 0.0f);
        }
        UpdateGridItem();
    }

    void UpdateGridItem()
    {
        // With one item per row, the first entry shown equals the scroll index. With 10 entries at
        // scroll 5, items 0 to 4 show entries 5 to 9 and items 5 and 6 are hidden.
        int _start = _scrollCurrent * _itemInMaxItem;
        int _end = _basicList.Count;

        PlaceButtonEnable _enable = PlaceButtonEnable.PBE_LOBBY;
        // No result window means lobby mode; an inactive one means battle start and an active one
        // means battle end.
        if (_objectResult != null)
        {
            if (!_objectResult.activeInHierarchy)
            {
                _enable = PlaceButtonEnable.PBE_BATTLE_START;
            }
            else
            {
                _enable = PlaceButtonEnable.PBE_BATTLE_END;
            }
        }

        foreach (GameObject _item in _itemList)
        {
            if (_start < _end)
            {
                _item.SetActive(true);
                _item.SendMessage("SetButtonPBE", _enable);
                _item.SendMessage("SetPlaceItem", _basicList[_start++]);
            }
            else
            {
                _item.SetActive(false);
            }
        }
    }

    private int _maxGridItem = 7;               // 스크롤 아이템 최대 개수
    private int _itemInMaxItem = 1;             // 한줄에 들어가는 아이템 개수
    private float _gridItemHeight = -82.0f;
}
