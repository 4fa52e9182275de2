/*
 * Shows or hides the character model under one deck slot's "BattleGridChar" child. ShowChar looks
 * up the character by code, destroys any idle-bone object it spawned before, and loads design 0's
 * idle-bone prefab at that child's origin. HideChar only deactivates the child and keeps the
 * spawned object.
 */
using UnityEngine;

public class BattleDeckGridItem : MonoBehaviour {
    private GameObject _objectChar  = null;
    private GameObject _objectIdleBone = null;

    void Awake() {
        _objectChar = transform.Find("BattleGridChar").gameObject;
        _objectChar.SetActive(false);
    }

    void HideChar() {
        _objectChar.SetActive(false);
    }
    void ShowChar(int _code) {      
        CharBasic _charBasic = CharInfoData.GetCharBasicByCode(_code);
        // With an unknown code it logs and returns, so whatever was shown before stays.
        if (_charBasic == null) {
            GameUtil.Log("None Char !!! : " + _code);
            return;
        }

        if (_objectIdleBone) {
            Destroy(_objectIdleBone);
            _objectIdleBone = null;
        }
        _objectChar.SetActive(true);
        _objectIdleBone = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, _charBasic.GetCharDesignBasic(0)._idleBone);
        Transform tBone = _objectIdleBone.transform;
        tBone.parent = _objectChar.transform;
        tBone.localScale = Vector3.one;
        tBone.localPosition = Vector3.zero;
        tBone.localEulerAngles = Vector3.zero;
        _objectIdleBone.SetActive(true);
        // Negating z flips the model along its depth axis.
        tBone.localScale = new Vector3(tBone.localScale.x, tBone.localScale.y, -1f);
    }
}
