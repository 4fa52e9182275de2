/*
 * Binds a slider to one sound setting: SetGameSettingButton loads the stored volume for
 * _setSoundSliderType, and each change writes the slider value under _setButtonType.
 */
using UnityEngine;

public class GameSettingGageBar : MonoBehaviour
{
	public	UISlider				_slider;
	public	GameSettingType			_setButtonType	= GameSettingType.GST_MAX_DEFAULT;
	public	GameSettingSliderType	_setSoundSliderType = GameSettingSliderType.GSST_MAX;

	/// <summary>
	/// Empty, so the container's SetEventTrigger message has a receiver.
	/// </summary>
	void SetEventTrigger(GameObject _object)
	{
	}

	void SetGameSettingButton()
	{
		GameUtil.Log("SetGameSettingButton : " + _setButtonType + " = " + GameSettingManager.GameSettingData.IsGameSettingStateByType(_setButtonType));

		_slider.value = GameSettingManager.GameSettingData.GetGameSoundSettingVolumeByType(_setSoundSliderType);
	}

	public void OnValueChange()
	{
		GameSettingManager.GameSettingData.SetGameSettingInfoByType(_setButtonType, _slider.value);
	}
}
