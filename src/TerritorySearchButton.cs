/*
 * Shows the gold cost of refreshing a territory search and controls a button animation. Awake
 * saves the animated transform's start position so SetButton can stop the animation and move it
 * back before refreshing the cost. OnEnable also refreshes the cost, and each refresh sends Sort
 * to this object.
 */
using UnityEngine;

public class TerritorySearchButton : MonoBehaviour {

    public Animation _buttonAnim;
    public GameObject _objectSearchGold;

    public Transform _transformAnim;
    private Vector3 _vOriginAnim;
    
    private void Awake() {
        _vOriginAnim = _transformAnim.localPosition;        
    }

    private void OnEnable() {
        SetSearchGold();
    }

    private void PlayAnimation() {
        _buttonAnim.Play();
    }

    private void SetButton() {
        _buttonAnim.Stop();
        _transformAnim.localPosition = _vOriginAnim;

        SetSearchGold();
    }

    private void SetSearchGold() {
        _objectSearchGold.SendMessage("SetText", TerritorialData.GetBasicList().GetRefreshGold().ToString());

        base.gameObject.SendMessage("Sort");

    }
}
