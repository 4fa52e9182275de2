/*
 * Assigns a named NGUI atlas and sprite to this object's UISprite once, in Awake, adding the
 * component if missing; if the atlas is not found, it logs and leaves the sprite unset.
 */
using UnityEngine;

public class NguiAtlasAttach : MonoBehaviour {
    public string _atlasName;
    public string _spriteName;

    private UISprite _sprite;

    void Awake () {
        if(gameObject.GetComponent<UISprite>()) {
            _sprite = gameObject.GetComponent<UISprite>();
        }
        else {
            _sprite = gameObject.AddComponent<UISprite>();
        }

        UIAtlas _atlas = nguiSpriteManager.GetAtlas(_atlasName);
        if (_atlas == null) {
            GameUtil.Log ("Not Find _atlasName : " + _atlasName + ", " + _spriteName + ", " + gameObject.name);
            return;
        }

        _sprite.atlas       = _atlas;
        _sprite.spriteName  = _spriteName;
    }
}
