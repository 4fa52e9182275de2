/*
 * One level tab that switches its sprite, size, position, depth and label style between a normal
 * and a selected look. A press calls SelectTab, which notifies the parent window so the other tabs
 * unselect. It then disables its own collider so it cannot be pressed again while selected, and
 * tells the contained view to switch level and auto-select a stage. UnSelectTab restores the
 * normal look and re-enables the collider.
 */
using UnityEngine;

public class CampaignTabButton : MonoBehaviour
{
    public UISprite _backButton;
    public UILabel _labelTitle;
    public int _normalDepth = -5;
    public string _normalName;
    public Vector2 _normalSize;
    public Vector3 _normalPos;
    public Color _normalColor1;
    public Color _normalColor2;
    public int _normalFontSize;

    public int _selectDepth = -4;
    public string _selectName;
    public Vector2 _selectSize;
    public Vector3 _selectPos;
    public Color _selectColor1;
    public Color _selectColor2;
    public int _selectFontSize;

    public bool _selectTab;
    public StageLevelValue _uniqueIndex;

    public GameObject _containObejct;
    private GameObject _objectParent;

    private void SetObjectParent(GameObject _parent)
    {
        _objectParent = _parent;
    }

    private void OnPress(bool _pressed)
    {
        if (_pressed)
            SelectTab();
    }

    private void SelectTab()
    {
        _selectTab = true;

        // The parent is set by the tab window through SetObjectParent; without one, the tab still
        // restyles itself.
        if (_objectParent)
            _objectParent.SendMessage("OnSelect", (int)_uniqueIndex);
        // Requires a Collider on this object, or GetComponent returns null here.
        GetComponent<Collider>().enabled = false;
        _backButton.depth = _selectDepth;
        _backButton.spriteName = _selectName;
        _backButton.width = (int)_selectSize.x;
        _backButton.height = (int)_selectSize.y;
        _backButton.transform.localPosition = _selectPos;
        _labelTitle.gradientTop = _selectColor1;
        _labelTitle.gradientBottom = _selectColor2;
        _labelTitle.fontSize = _selectFontSize;
        // The level is sent before StageAutoSelect, in that order, to the contained object when
        // one is assigned.
        if (_containObejct)
        {
            _containObejct.SendMessage("SelectLevel", (int)_uniqueIndex);
            _containObejct.SendMessage("StageAutoSelect");
        }
    }

    private void UnSelectTab()
    {
        _selectTab = false;

        GetComponent<Collider>().enabled = true;
        _backButton.depth = _normalDepth;
        _backButton.spriteName = _normalName;
        _backButton.width = (int)_normalSize.x;
        _backButton.height = (int)_normalSize.y;
        _backButton.transform.localPosition = _normalPos;
        _labelTitle.gradientTop = _normalColor1;
        _labelTitle.gradientBottom = _normalColor2;
        _labelTitle.fontSize = _normalFontSize;
    }
}
