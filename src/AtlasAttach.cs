/*
 * Puts a named tk2d sprite on this object whenever it is enabled, even in the editor, adding a
 * tk2dSprite if there is none. On disable it swaps to the dummy sprite from the EffectDummy
 * collection, except during quit, when the flag set in OnApplicationQuit skips that. A missing
 * collection is logged and leaves the sprite unchanged.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AtlasAttach : MonoBehaviour {
    public string _atlasName;
    public string _spriteName;

    private tk2dSprite _tk;
    private bool _isApplicationQuit;

    void Awake() {
        if (gameObject.GetComponent<tk2dSprite>()) {
            _tk = gameObject.GetComponent<tk2dSprite>();
        }
        else {
            _tk = gameObject.AddComponent<tk2dSprite>();
        }
    }

    void OnEnable() {
        tk2dSpriteCollectionData _data = tk2dSpriteManager.GetCollectionData(_atlasName, _spriteName);

        if (_data == null) {
            GameUtil.Log ("Not Find _atlasName : " + _atlasName + ", " + _spriteName + ", " + gameObject.name);
            return;
        }

        _tk.SetSprite(_data, _spriteName);
    }

    void OnApplicationQuit() {
        _isApplicationQuit = true;
    }

    void OnDisable() {
        if (_isApplicationQuit) {
            return;
        }

        string _dummyName = "Atlas/EffectDummy/EffectDummy";
		GameObject prefab = GameUtil.LoadSpriteCollection(_dummyName);
		if (prefab)
		{
			tk2dSpriteCollectionData	_etcData	= GameUtil.GetSafeComponent<tk2dSpriteCollectionData>(prefab);

            if (_etcData == null) {
                return;
            }

            _tk.SetSprite(_etcData, "dummy");
        }
    }
}
