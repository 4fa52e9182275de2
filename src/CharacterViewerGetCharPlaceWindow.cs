/*
 * Window that lists where a character can be obtained. SetCharGetPlaceList first gives the place
 * list the optional result window, then the character code, so the list holds the window before it
 * fills its items. Picking a place sends a move request whose callback is CloseWindows.
 */
using UnityEngine;

public class CharacterViewerGetCharPlaceWindow : MonoBehaviour
{
    public GameObject _objectUiMoveController;
    public GameObject _objectContain;
    public GameObject _objectPlaceList;
    public GameObject _objectResultWindow;
    public GameObject _objectModal;

    // 외부에서 호출해서 사용하는 것은 그리드에서 세팅 후 호출
    void SetCharGetPlaceList(int _code)
    {
        if (_objectResultWindow)
        {
            _objectPlaceList.SendMessage("SetResultWindowObject", _objectResultWindow);
        }
        _objectPlaceList.SendMessage("SetPlaceListByCode", _code);
    }

    void CloseWindows()
    {
        // The modal list is cleared before OnClose reaches this object's own components.
        _objectModal.SendMessage("ClearModalList");
        gameObject.SendMessage("OnClose");
    }

    void GetCharPlace(CharGetPlaceBasic _basic)
    {
        _objectUiMoveController.SendMessage("SelectTarget", new UIMoveControllerBasic(_basic._windowType,
                                                                                        _basic._windowSubIndex,
                                                                                        0,
                                                                                        gameObject,
                                                                                        "CloseWindows"));
    }
}
