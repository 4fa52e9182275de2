using UnityEngine;
/// <summary>
/// Guild battle lobby member grid item
///  추가되는 길드원 
/// </summary>
public class GuildBattleLobbyMemberGridItem : MonoBehaviour {
  /// <summary>
  /// 캐릭 아이콘 위치 지정용
  /// </summary>
  public Vector3 _iconPos;
  /// <summary>
  /// 캐릭 아이콘 스케일 지정용
  /// </summary>
  public Vector3 _iconScale;
  /// <summary>
  /// 정보 패널
  /// </summary>
  public GameObject _objectUserInfo;
  /// <summary>
  /// 캐릭터 아이콘
  /// </summary>
  private GameObject _objectCharIcon;
  /// <summary>
  /// 선택불가
  /// </summary>
  public GameObject _objectUnalbeSelectMent;
  /// <summary>
  /// 선택 버튼
  /// </summary>
  public GameObject _objectSelectButton;
  /// <summary>
  /// 이벤트 트리거
  /// </summary>
  private GameObject _objectEventTrigger;
  /// <summary>
  /// 방어팀 key
  /// </summary>
  private System.Collections.Generic.List<uint> _selectMemberList;
  /// <summary>
  /// 오너
  /// </summary>
  public GameObject _objectOwner;
  /// <summary>
  /// 액티브때 유저포지션
  /// </summary>
  public Vector3 _posDefault;
  /// <summary>
  /// 비액티브때 유저포지션
  /// </summary>
  public Vector3 _posUnalbeSelect;

  /// <summary>
  /// / 캐릭 아이콘 생성 (캐시)
  /// </summary>
  void Awake() {
    // The icon is built once here and reused, so each refill only sends data to it instead of
    // creating a new one.
    _objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon")) as GameObject;
    Transform numTrans = _objectCharIcon.transform;
    numTrans.parent = transform;
    numTrans.localPosition = _iconPos;
    numTrans.localScale = _iconScale;
    numTrans.localRotation = Quaternion.identity;
  }

  /// <summary>
  /// 이벤트 트리거를 셋팅
  /// </summary>
  /// <param name="_object">오브젝트</param>
  void SetEventTrigger(GameObject _object) {
    _objectEventTrigger = _object;
  }

  /// <summary>
  /// 길드원 아이템을 셋팅
  /// </summary>
  /// <param name="_guildMemberBasic">길드멤버 기본 데이터</param>
  void SetGuildBattleMemberItem(GuildMemberBasic _guildMemberBasic) {
    _data = _guildMemberBasic;

    // Only the player's own entry shows the owner mark; every other item must clear it, since
    // pooled items are reused for different members.
    if (_guildMemberBasic.GetIndex() == UserDataManager.UserData.GetUserIndex()) {
      _objectOwner.SetActive(true);
    } else {
      _objectOwner.SetActive(false);
    }

    GamePlayerInfoCardBasic _playerInfo = _data.GetPlayerInfoData();
    SimpleBattleData _simpleBattleData = _playerInfo.GetLeaderCharData();
    CharBasic c = _simpleBattleData.GetCharBasic();

    // With no leader character the icon is hidden, and the user info, unable-to-select text and
    // select button state are left as they were from the previous member.
    if (c == null) {
      _objectCharIcon.SetActive(false);
    } else {
      _objectCharIcon.SetActive(true);
      _objectCharIcon.SendMessage("SetCharPath", c.GetCharDesignBasic(_simpleBattleData._costumeCode)._uiIconImageName);
      _objectCharIcon.SendMessage("SetStar", c);
      _objectCharIcon.SendMessage("SetCharType", c._type);
      _objectCharIcon.SendMessage("SetFrame", _simpleBattleData._magicValue1);
      _objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_simpleBattleData._level, c._growthInfo._maxLevel));
      _objectCharIcon.SendMessage("SetDisable", false);
      _objectUserInfo.SendMessage("SetUserInfo", _data);

      // Members without deck info cannot be picked: the unable-to-select text is shown and the
      // info panel moves to the alternate position.
      if (_data.IsDeckInfo()) {
        _objectUnalbeSelectMent.SetActive(false);
        _objectUserInfo.transform.localPosition = _posDefault;
        _objectSelectButton.SendMessage("SetBattleAbleUser", _data.IsDeckInfo());
      } else {
        _objectUnalbeSelectMent.SetActive(true);
        _objectUserInfo.SendMessage("SetUserInfo", _data);
        _objectUserInfo.transform.localPosition = _posUnalbeSelect;
        _objectSelectButton.SendMessage("SetBattleAbleUser", _data.IsDeckInfo());
      }
    }
    // Runs even when there is no leader character, so button availability always follows the
    // player's own guild member type.
    _objectSelectButton.SendMessage("SetButtonEnableByMemberType", GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType());
  }

  /// <summary>
  /// 선택된 방어팀 인덱스를 셋팅
  /// </summary>
  /// <param name="_memberList"> 방어팀 key list</param>
  void SetSelectMemberList(System.Collections.Generic.List<uint> _memberList) {
    _selectMemberList = _memberList;

    bool isSelect = false;

    // Before any member has been set, nothing counts as selected, so the icon greys out and the
    // button shows unselected.
    if (_data != null) {
      for (int i = 0, j = _selectMemberList.Count; i < j; ++i) {
        if (_selectMemberList[i] == _data.GetIndex()) {
          isSelect = true;
          break;
        }
      }
    }

    // SendMessage to an inactive icon is not received, so the disable state is only pushed while
    // the icon is active in the hierarchy.
    if (_objectCharIcon != null && _objectCharIcon.activeInHierarchy) {
      _objectCharIcon.SendMessage("SetDisable", !isSelect);
    }
    _objectSelectButton.SendMessage("SetSelectState", isSelect);
  }

  /// <summary>
  /// 길드원 상세 보기
  /// </summary>
  public void OnClickInfo() {
    if (_data == null) {
      return;
    }

    if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy) {
      _objectEventTrigger.SendMessage("ShowPlayerInfoCardByGuildWar", _data.GetIndex());
    }

  }

  /// <summary>
  /// 멤퍼 선택을 클릭시
  /// </summary>
  public void OnClickMemberSelect() {
    // Clicks are ignored until a member is set and for members without deck info, matching the
    // unable-to-select display.
    if (_data == null) {
      return;
    }

    if (!_data.IsDeckInfo()) {
      return;
    }

    // The lobby window only gets the selection while it is active, so clicks during a hidden lobby
    // do nothing.
    if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy) {
      _objectEventTrigger.SendMessage("OnSelectBattleMember", _data.GetIndex());
    }
  }

  GuildMemberBasic _data;
}
