// The saving mode: the settings window's saving-mode tab (GameSettingSavingMode: the auto time buttons, the auto and
// saving switches, the illustration's and theme's icons that open their select windows, and the manual saving button)
// and the manager that shows the saving screen (SavingModeControll, kept across scenes from the logo scene).
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The settings' saving-mode tab (its third, after the notifications), beside the settings panel (its TabWindow gets a button and panel).</summary>
		static void BuildSettingsSavingMode()
		{
			GameObject _window = s_modals.transform.Find("OptionWindow - Modal").gameObject;
			GameObject _contain = Child(_window, "GameSettingSavingMode", false);
			GameSettingSavingMode _saving = Add<GameSettingSavingMode>(_contain);
			_saving._objectGameSettingWindow = _window;
			_saving._IdleTimeLabelList = new System.Collections.Generic.List<GameObject>();
			// One time button for each of the table's auto times (IdleModeData's _TypeList).
			for (int i = 0; i < 3; i++)
			{
				SavingTimeButton _time = Add<SavingTimeButton>(Child(_contain, "SavingTimeButton" + i, true));
				_time._collider = Add<BoxCollider>(_time.gameObject);
				Fill(_time)._toggleButton.activeSprite = Add<UISprite>(Child(_time._toggleButton.gameObject, "Active", true));
				_time._toggleButton.onChange.Add(new EventDelegate(_time, "OnClickButton"));
				_time._colorSelect = Color.white;
				_time._colorNoneSelect = _time._colorDisable = Color.gray;
				_saving._IdleTimeLabelList.Add(_time.gameObject);
			}
			_saving._objectAutoTime = AddChild<GameSettingButtonItem>(_contain, "GST_AUTO_IDLEMODEButton", true).gameObject;
			_saving._objectAutoTime.GetComponent<GameSettingButtonItem>()._setButtonType = GameSettingType.GST_AUTO_IDLEMODE;
			_saving._objectSavingMode = AddChild<GameSettingButtonItem>(_contain, "GST_SAVING_MODEButton", true).gameObject;
			_saving._objectSavingMode.GetComponent<GameSettingButtonItem>()._setButtonType = GameSettingType.GST_SAVING_MODE;
			AddChild<SavingModeButton>(_contain, "SavingModeButton", true);
			Fill(_saving);
			// The select windows are made from their prefabs on the first tap (the fields stay empty until then).
			Object.Destroy(_saving._illustSelectWindow);
			Object.Destroy(_saving._themeSelectWindow);
			_saving._illustSelectWindow = _saving._themeSelectWindow = null;
			Sprites(_saving._objectIllustIcon, _saving._objectThemeIcon);
			Labels(_saving._objectIllustIcon, _saving._objectThemeIcon);

			TabWindow _tabs = _window.GetComponent<TabWindow>();
			TabButton _button = AddChild<TabButton>(_window, "TabButton" + _tabs._objectButtonList.Length, true);
			_button._uniqueIndex = _tabs._objectButtonList.Length;
			_tabs._objectButtonList = new System.Collections.Generic.List<GameObject>(_tabs._objectButtonList) { _button.gameObject }.ToArray();
			_tabs._objectContainList = new System.Collections.Generic.List<GameObject>(_tabs._objectContainList) { _contain }.ToArray();
		}
	}
}
