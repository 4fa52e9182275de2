/*
 * Shows a costume from a random box: its card image, its name and an optional grade badge. Its UI
 * panel is placed two depth levels above the nearest parent panel each time it is enabled.
 */
using UnityEngine;

public class CostumeRandomBoxViewer : MonoBehaviour
{
    public UIPanel _panel = null;
    public GameObject _objectCharater = null;
    public GameObject _objectName = null;
    public GameObject _objectSpecial = null;

    void OnEnable()
    {
        SetPanelDepth();
    }

    void SetCharaterImage(CostumeBasic _costumeBasic)
    {
        _objectSpecial.SetActive(false);

        _objectCharater.SendMessage("ChangeSpriteByPath", _costumeBasic.GetCharDesignBasic()._uiCardImageName);
        _objectName.SendMessage("SetText", _costumeBasic.GetCostumeName());

        // The grade badge is hidden when the path is empty or the literal "none", and is shown
        // with that sprite otherwise.
        if(string.IsNullOrEmpty(_costumeBasic._gradeImagePath) == true
            || _costumeBasic._gradeImagePath == "none")
        {
            _objectSpecial.SetActive(false);
        }
        else
        {
            _objectSpecial.SetActive(true);
            _objectSpecial.SendMessage("ChangeSpriteByPath", _costumeBasic._gradeImagePath);
        }
    }

    void SetPanelDepth()
    {
        // Puts this panel above its parent panel. For example, a parent at depth 5 gives depth 7.
        int _panelAddDepth = 2;
        int _depth = GameUtil.GetParentUIPanelDepth(transform);
        _panel.depth = _depth + _panelAddDepth;
    }
}
