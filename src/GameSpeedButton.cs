/*
 * Cycles the battle speed on each click and reports the choice. OnClick moves from NORMAL to FAST
 * to HALF and back to NORMAL. SetCheck stores the value, swaps the icon sprite and notifies the
 * main game widget.
 */
using UnityEngine;

public class GameSpeedButton : MonoBehaviour
{
    public GameObject _objectGameWidgetMain;
    public GameObject _itemIcon;
    public string[] _spriteItemName;
    /// <summary>
    /// MAX marks an unset value: ToggleSet ignores it, and the first click turns it into
    /// GSV_NORMAL.
    /// </summary>
    private GameSpeedValue _speedValue = GameSpeedValue.MAX;

    void SetCheck(GameSpeedValue _check)
    {
        _speedValue = _check;
        ToggleSet();
    }

    void ToggleSet()
    {
        if (_speedValue == GameSpeedValue.MAX)
        {
            return;
        }
        // The enum value indexes _spriteItemName, so the array needs one name for each speed value
        // below MAX.
        _itemIcon.SendMessage("ChangeSpriteByName", _spriteItemName[(int)_speedValue]);
        
        if (_objectGameWidgetMain)
        {
            // The notification is skipped when no main widget is assigned.
            _objectGameWidgetMain.SendMessage("OnGameSpeedButtonClick", _speedValue);
        }
    }

    void OnClick()
    {
        switch(_speedValue)
        {
            case GameSpeedValue.GSV_NORMAL:
                _speedValue = GameSpeedValue.GSV_FAST;
                break;
            case GameSpeedValue.GSV_FAST:
                _speedValue = GameSpeedValue.GSV_HALF;
                break;
            case GameSpeedValue.GSV_HALF:
                _speedValue = GameSpeedValue.GSV_NORMAL;
                break;
            default:
                _speedValue = GameSpeedValue.GSV_NORMAL;
                break;
        }

        SetCheck(_speedValue);
    }
}
