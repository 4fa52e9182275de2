/*
 * Acts as one tab button: a press sends its index to the parent window, and when the window's tab
 * matches, it shows the selected sprite and disables its collider so it can't be pressed again.
 */
using UnityEngine;

public class ReviewTabButton : MonoBehaviour {
    public UISprite _spriteBackground;
    public Collider _colliderButton;

    public string _selectSpriteName = "bt_point";
    public string _unSelectSpriteName = "bt_normal";
    private GameObject _objectParent;
    private int _uniqueIndex;

    void SetUniqueIndex(int _index) {
        _uniqueIndex = _index;
    }

    void SetObjectParent(GameObject _obj) {
        _objectParent = _obj;
    }

    /// <summary>
    /// NGUI calls this on both press and release. Only the press sends OnSelect.
    /// </summary>
    void OnPress(bool _pressed) {
        if (_pressed) {
            _objectParent.SendMessage("OnSelect", _uniqueIndex);
        }
    }

    void SelectTabIndex(int _tabIndex) {
        if (_uniqueIndex == _tabIndex) {
            _colliderButton.enabled = false;
            _spriteBackground.spriteName = _selectSpriteName;
        }
        else {
            _colliderButton.enabled = true;
            _spriteBackground.spriteName = _unSelectSpriteName;
        }
    }
}
