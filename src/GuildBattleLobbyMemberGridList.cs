using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Guild battle lobby member grid list
/// 방어팀 캐릭 보여주깅
/// </summary>
public class GuildBattleLobbyMemberGridList : MonoBehaviour
{
  /// <summary>
  /// 랩퍼
  /// </summary>
  private UIWrapContent _uiWrapContent;
  /// <summary>
  /// 프리팹화할 캐릭터 아이콘
  /// </summary>
  private List<GameObject> _itemList = new List<GameObject>();
  /// <summary>
  /// 길드멤버 basic
  /// </summary>
  private List<GuildMemberBasic> _itemSortList = new List<GuildMemberBasic>();
  /// <summary>
  /// 선택된 방어팀 key
  /// </summary>
  private List<uint> _selectMemberList = new List<uint>();
  /// <summary>
  /// 로비
  /// </summary>
  public GameObject _objectLobbyWindow;
  /// <summary>
  /// 스크롤뷰 패널
  /// </summary>
  public GameObject _objectPanel;
  /// <summary>
  /// 맥스그리드
  /// </summary>
  private int _maxGridItem = 7;

  /// <summary>
  /// 오브젝트 캐시
  /// </summary>
  void SetObject() {
    // Guarded so the pool of grid items is built only once, on the first fill; later calls reuse
    // the same items.
    if (_uiWrapContent == null) {
      _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
      _uiWrapContent.onInitializeItem = OnInitializeItem;
      Transform numTrans = transform;

      // Only seven items are created however many members there are; the wrap content recycles
      // them while scrolling.
      for (int i = 0; i < _maxGridItem; ++i) {
        GameObject _ob = GameObject.Instantiate(Resources.Load("Prefabs/GuildGUI/GuildBattleMemeberGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
        Transform para = _ob.transform;
        para.parent = numTrans;
        para.localScale = Vector3.one;
        para.localPosition = Vector3.zero;
        // Each item reports clicks to the lobby window, so that must be assigned before the first
        // fill.
        _ob.SendMessage("SetEventTrigger", _objectLobbyWindow);
        _ob.SetActive(false);
        _itemList.Add(_ob);
      }
    }
  }

  /// <summary>
  /// 길드원 리스트를 길드원 정보로 셋팅
  /// </summary>
  /// <param name="_list">길드원 basic 정보</param>
  void SetMemberGridList(List<GuildMemberBasic> _list) {
    SetObject();
    _itemSortList.Clear();
    for (int i = 0, j = _list.Count; i < j; ++i) {
      // The player's own entry is moved to the front, other members keep their order. For members
      // A, Me, B the list becomes Me, A, B.
      if (_list[i].GetIndex() == UserDataManager.UserData.GetUserIndex()) {
        _itemSortList.Insert(0, _list[i]);
      } else {
        _itemSortList.Add(_list[i]);
      }
    }

    // Indices run downward from zero, so with 5 members the range is -4 to 0; the absolute value
    // later maps them back to 0 to 4.
    _uiWrapContent.minIndex = -(_itemSortList.Count - 1);
    _uiWrapContent.maxIndex = 0;
    gameObject.SendMessage("ResetChildPositions");
    if (_objectPanel)
    {
      _objectPanel.SendMessage("Init");
    }
  }

  /// <summary>
  /// 선택 멤버 리스트 셋팅
  /// </summary>
  /// <param name="_memberList">선택된 방어팀 key를</param>
  void SelectMemberList(List<uint> _memberList) {
    _selectMemberList = _memberList;

    for (int i = 0, j = _itemList.Count; i < j; ++i) {
      // Inactive items are switched on briefly so SendMessage reaches them, then switched off,
      // keeping their selection state current for when they are reused.
      if (!_itemList[i].activeInHierarchy) {
        _itemList[i].SetActive(true);
        _itemList[i].SendMessage("SetSelectMemberList", _selectMemberList);
        _itemList[i].SetActive(false);
      } else {
        _itemList[i].SendMessage("SetSelectMemberList", _selectMemberList);
      }
    }
  }

  /// <summary>
  /// 그리드 초기화
  /// </summary>
  /// <param name="_objectGrid">이벤트 대상의 그리드</param>
  /// <param name="_wrapIndex">정렬배열 인덱스</param>
  /// <param name="_realIndex">wrap 인덱스</param>
  void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex) {
    if (null == _itemSortList) {
      return;
    }

    if (!gameObject.activeInHierarchy) {
      return;
    }

    int maxCount = _itemSortList.Count;
    // Real indices are zero or negative here, so the absolute value gives the position in the
    // sorted list.
    int itemIndex = Mathf.Abs(_realIndex);

    // Slots past the end of the list are hidden, for example when there are fewer members than
    // pooled items.
    if (itemIndex < maxCount) {
      _objectGrid.SetActive(true);
      _objectGrid.SendMessage("SetGuildBattleMemberItem", _itemSortList[itemIndex]);
      _objectGrid.SendMessage("SetSelectMemberList", _selectMemberList);
    } else {
      _objectGrid.SetActive(false);
    }
  }
}
