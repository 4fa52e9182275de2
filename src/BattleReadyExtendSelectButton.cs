/*
 * Puts the button in its unselected state each time it is enabled, swapping the background sprite
 * by name through SendMessage.
 */
using UnityEngine;

public class BattleReadyExtendSelectButton : MonoBehaviour
{
    public GameObject           _objectBackground;

    public string               _selectImage;
    public string               _unSelectImage;

    private bool                _isSelected;

    void OnEnable()
    {
        SetSelected(false);
    }

    private void SetSelected(bool _select)
    {
        // Returns when the state is unchanged; because _isSelected starts false, the first
        // OnEnable sends no sprite message at all.
        if (_isSelected == _select)
        {
            return;
        }

        _isSelected = _select;
        if (_isSelected == true)
        {
            _objectBackground.SendMessage("ChangeSpriteByName", _selectImage);
        }
        else
        {
            _objectBackground.SendMessage("ChangeSpriteByName", _unSelectImage);
        }
    }
}
