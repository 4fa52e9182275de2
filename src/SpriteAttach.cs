/*
 * Picks a sprite by build locale in Awake and applies it to a UISprite, a UIButton, or both.
 * Korean builds use _spriteKor; other builds use _spriteGL. The chosen name is split into an atlas
 * and a sprite before it is assigned.
 */
using UnityEngine;

public class SpriteAttach : MonoBehaviour {
    public string _spriteKor;
    public string _spriteGL;

    public UISprite _spr;
    public UIButton _buttonSpr;

    void Awake () {
        if ((_spr == null) && (_buttonSpr == null)) {
            return;
        }

        if (_spr != null) {
            if (AppLocaleData.IsKORBuild()) {
                SetSprite(_spriteKor);
            }
            else {
                // Global builds fall back to the Korean name when the global one is empty or
                // "none".
                if (!string.IsNullOrEmpty(_spriteGL) && (_spriteGL != "none")) {
                    SetSprite(_spriteGL);
                }
                else {
                    SetSprite(_spriteKor);
                }
            }
        }

        if (_buttonSpr != null) {
            if (AppLocaleData.IsKORBuild()) {
                SetButtonSprite(_spriteKor);
            }
            else {
                if (!string.IsNullOrEmpty(_spriteGL) && (_spriteGL != "none")) {
                    SetButtonSprite(_spriteGL);
                }
                else {
                    SetButtonSprite(_spriteKor);
                }
            }
        }
    }

    void SetSprite(string _sprteName) {
        // Names take the form atlas*sprite: Common*btn_ok gives atlas Common and sprite btn_ok,
        // parts after the second are ignored, and a name without * is logged and skipped.
        string[] _splitSprite   = _sprteName.Split('*');

        if (_splitSprite.Length < 2) {
            GameUtil.Log("ChangeSpriteByPath Error Path!!!!! : " + _sprteName);
            return;
        }
        
        _spr.atlas      = nguiSpriteManager.GetAtlas(_splitSprite[0]);
        _spr.spriteName = _splitSprite[1];
    }

    void SetButtonSprite(string _sprteName) {
        string[] _splitSprite   = _sprteName.Split('*');

        if (_splitSprite.Length < 2) {
            GameUtil.Log("ChangeSpriteByPath Error Path!!!!! : " + _sprteName);
            return;
        }

        // For buttons, the atlas goes on the tween target's UISprite, and the sprite name becomes
        // the button's normal sprite.
        _buttonSpr.tweenTarget.GetComponent<UISprite>().atlas	= nguiSpriteManager.GetAtlas(_splitSprite[0]);
        _buttonSpr.normalSprite	= _splitSprite[1];
    }
}
