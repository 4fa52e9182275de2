/*
 * One row of the guide list. It shows an entry's name, swaps its sprite and label gradient between
 * normal and selected styles, and on click reports its entry to the object set by SetEventTrigger.
 */
using UnityEngine;

public class GuideListGridItem : MonoBehaviour
{
    public UISprite _spriteButton;
    public UILabel _labelTitle;
    public Color _pointColorTop;
    public Color _pointColorBot;
    public Color _normalColorTop;
    public Color _normalColorBot;

    private GameObject _objectEventTrigger;
    private GuideItemBasic _basic;
    private int _selectCode;
    private string _buttonNormal = "bg_textbar";
    private string _buttonSelect = "bg_textbar3";

    private void SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger = _object;
    }

    private void CreateGuideItemBasic(GuideItemBasic _itemBasic)
    {
        _basic = _itemBasic;

        _labelTitle.text = _basic._nameText;

        // Re-applies the last selected code, so a row recycled onto another entry is restyled for
        // it.
        OnSelectCode(_selectCode);
    }

    private void OnSelectCode(int _code)
    {
        // Keeps the code even before an entry is set, so CreateGuideItemBasic can apply it later.
        _selectCode = _code;

        if (_basic == null)
        {
            return;
        }

        if (_basic._code == _selectCode)
        {
            _spriteButton.spriteName = _buttonSelect;
            _labelTitle.gradientTop = _pointColorTop;
            _labelTitle.gradientBottom = _pointColorBot;
        }
        else
        {
            _spriteButton.spriteName = _buttonNormal;
            _labelTitle.gradientTop = _normalColorTop;
            _labelTitle.gradientBottom = _normalColorBot;
        }
    }

    public void OnClickButton()
    {
        if (_basic == null)
        {
            return;
        }

        if (_objectEventTrigger != null)
        {
            _objectEventTrigger.SendMessage("OnSelectItem", _basic);
        }
    }
}
