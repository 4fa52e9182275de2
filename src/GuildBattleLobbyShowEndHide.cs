using UnityEngine;
/// <summary>
/// GUI on off 시에 보여지고 사라지는 연출형
/// </summary>
public class GuildBattleLobbyShowEndHide : MonoBehaviour {
  /// <summary>
  /// 연출하고 싶은 오브젝트 리스트
  /// </summary>
  public GameObject[] _objectList;

  void Show() {
    for (int i = 0, j = _objectList.Length; i < j; ++i) {
      // Zero is passed as the show argument for every object.
      _objectList[i].SendMessage("SetShow", 0f);
    }
  }

  void Hide() {
    for (int i = 0, j = _objectList.Length; i < j; ++i) {
      _objectList[i].SendMessage("SetHide");
    }
  }
}
