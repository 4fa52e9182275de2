/*
 * Shows one on/off game-setting button. SetGameSettingButton reads the stored state for
 * _setButtonType, and SetButton swaps the sprite, label text and gradient colours to match it. A
 * click flips only the look, then sends SelectButtonType with the type to the trigger object set
 * by SetEventTrigger, if there is one.
 */
using UnityEngine;

public class GameSettingButtonItem : MonoBehaviour
{
    public UISprite _spriteButtonBackground;
    public UILabel _labelButton;
    public GameSettingType _setButtonType = GameSettingType.GST_MAX_DEFAULT;

    public string _buttonActiveSpriteName;
    public string _buttonUnActiveSpriteName;

    public Color _offColorTop;
    public Color _offColorBot;
    public Color _onColorTop;
    public Color _onColorBot;

    GameObject _eventTriggerObject;
    void SetEventTrigger(GameObject _object)
    {
        _eventTriggerObject = _object;
    }

    void SetGameSettingButton()
    {
        GameUtil.Log("SetGameSettingButton : " + _setButtonType + " = " + GameSettingManager.GameSettingData.IsGameSettingStateByType(_setButtonType));
        SetButton(GameSettingManager.GameSettingData.IsGameSettingStateByType(_setButtonType));
    }

    void SetButton(bool _is)
    {
        if (_is == true)
        {
            _spriteButtonBackground.spriteName = _buttonActiveSpriteName;
            _labelButton.text = LocalTextData.GetLocalText(1062);
            _labelButton.gradientTop = _onColorTop;
            _labelButton.gradientBottom = _onColorBot;
        }
        else
        {
            _spriteButtonBackground.spriteName = _buttonUnActiveSpriteName;
            _labelButton.text = LocalTextData.GetLocalText(1063);
            _labelButton.gradientTop = _offColorTop;
            _labelButton.gradientBottom = _offColorBot;
        }
    }

    public void OnClickButtonEvent()
    {
        // The night push-advertise button ignores clicks unless IsAdvertiseTerm is true, so
        // neither its look nor the trigger changes.
        if (_setButtonType == GameSettingType.GST_PUSH_ADVERTISE_NIGHT)
        {
            if (GameSettingManager.GameSettingData.IsAdvertiseTerm() == false)
                return;
        }

        // Shows the opposite of the stored state without writing that state here, so calling
        // SetGameSettingButton again redraws the button from storage.
        SetButton(!GameSettingManager.GameSettingData.IsGameSettingStateByType(_setButtonType));

        if (_eventTriggerObject != null)
        {
            _eventTriggerObject.SendMessage("SelectButtonType", _setButtonType);
        }
    }
}
