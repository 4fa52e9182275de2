// The lobby's settings window (its settings panel with an on/off button, the account code and reset windows, the voice
// list, a guest's account link buttons and the logout button; its notification tab), the logout confirmation, and the button that opens the settings.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		static void BuildLobbySettings(GameObject _uiRoot)
		{
			GameObject _window = Child(s_modals, "OptionWindow - Modal", false);
			// Its close tap (OnClose) is the modal window's.
			Add<ModalWindow>(_window);
			GameObject _setting = Child(_window, "GameSettingContain", false);
			GameSettingContain _contain = Add<GameSettingContain>(_setting);
			// The on/off buttons and the volume bars, each in its type's slot.
			_contain._objectSettingButtons = new GameObject[(int)GameSettingType.GST_MAX_DEFAULT];
			GameSettingType[] _switches = { GameSettingType.GST_VIBRATION, GameSettingType.GST_PUSH_MOVEMENT, GameSettingType.GST_PUSH_ARENA, GameSettingType.GST_PUSH_ROULETTE,
				GameSettingType.GST_PUSH_ADVERTISE, GameSettingType.GST_PUSH_ADVERTISE_NIGHT, GameSettingType.GST_PUSH_TERRITORY };
			foreach (GameSettingType _type in _switches)
			{
				GameSettingButtonItem _button = AddChild<GameSettingButtonItem>(_setting, _type + "Button", true);
				_button._setButtonType = _type;
				_contain._objectSettingButtons[(int)_type] = _button.gameObject;
			}
			GameSettingType[] _volumes = { GameSettingType.GST_SOUND_EFFECTS, GameSettingType.GST_SOUND_BGM, GameSettingType.GST_SOUND_VOICE };
			for (int i = 0; i < _volumes.Length; i++)
			{
				GameSettingGageBar _bar = AddChild<GameSettingGageBar>(_setting, _volumes[i] + "Bar", true);
				_bar._setButtonType = _volumes[i];
				_bar._setSoundSliderType = (GameSettingSliderType)i;
				// Dragging the bar reports through OnValueChange.
				_bar._slider.onChange.Add(new EventDelegate(_bar, "OnValueChange"));
				_contain._objectSettingButtons[(int)_volumes[i]] = _bar.gameObject;
			}

			UserAccountChangeWindow _account = AddChild<UserAccountChangeWindow>(_window, "UserAccountChangeWindow", false);
			UserAccountChangeCodeInteraction _code = AddChild<UserAccountChangeCodeInteraction>(_window, "CodeInteraction", false);
			// The code input shows on its label; typing reports through OnChangeCode.
			_code._uiInputCode.label = Add<UILabel>(Child(_code._uiInputCode.gameObject, "Label", true));
			_code._uiInputCode.onChange.Add(new EventDelegate(_code, "OnChangeCode"));
			// The panel's title, the issued code and its time left take their texts (SetText).
			Labels(_code._objectTitle, _code._objectCodeText, _code._objectRemainTime);
			_account._objectCodeInteraction = _code.gameObject;
			_contain._objectAccountChangeWindow = _account.gameObject;
			// The account reset: its window shows the code to type, typed on the number keypad (OpenNumberKeyPad) into its input label.
			_contain._objectAccountResetWindow = AddChild<UserAccountResetWindow>(_window, "UserAccountResetWindow", false).gameObject;
			// The voice button opens the voice window and, beside it, its list (VoiceGridList makes its rows when first shown).
			_contain._objectVoiceWindow = Child(_setting, "VoiceWindow", false);
			VoiceGridList _voices = Add<VoiceGridList>(Child(_setting, "VoiceGridList", false));
			_voices._objectPanel = ScrollPanel(_setting, "VoicePanel", UIScrollView.Movement.Vertical);
			_voices._objectContain = _setting;
			_contain._objectVoiceGrid = Fill(_voices).gameObject;
			// The recovery button opens the shop's recovery reward window (built by BuildLobbyShop, before this).
			_contain._objectRecoveryRewardWindow = s_recoveryRewardWindow;
			// A guest's account link buttons: each signs in to its platform and registers the link (platformLogin); the panel
			// then shows the new sign-in's state (UpdateSettingContain).
			_contain._objectFaceBookLoginButton = LinkButton(_setting, "FaceBookLinkButton", PlatformLoginType.PLT_FACEBOOK);
			_contain._objectGoogleLoginButton = LinkButton(_setting, "GoogleLinkButton", PlatformLoginType.PLT_GOOGLE);
			_contain._objectGameCenterLoginButton = LinkButton(_setting, "GameCenterLinkButton", PlatformLoginType.PLT_GAME_CENTER);
			Fill(_contain);
			// The recovery button, on while the window has its recovery reward window (SetButtonEnable): its tap opens it.
			TapButton(_contain._objectRecoveryButton, _contain, "OnClickRecoveryRewardButton");
			AddTabWindow(_window, _setting, NotificationTab(_window));

			GameLogOutWindow _logOut = AddChild<GameLogOutWindow>(s_modals, "GameLogOutWindow - Modal", false);
			AddChild<PlatformLogOutButton>(_setting, "LogOutButton", true)._objectLogOutWindow = _logOut.gameObject;

			LobbyButtonTabLink _link = LobbyTabLink(_uiRoot, "OptionButton", _window);
			_link._isTab = true;
			_link._callFunction = string.Empty;
		}

		static GameObject LinkButton(GameObject _setting, string _name, PlatformLoginType _type)
		{
			GameObject _button = Child(_setting, _name, false);
			PlatformGearingButton _link = Add<PlatformGearingButton>(_button);
			_link._data = new PlatformGearingData { _type = _type, _object = _button, _objectGearingWindow = _setting };
			_link._objectParentWindow = _setting;
			return _button;
		}

		/// <summary>
		/// The settings' notification tab: each content's push and in-game alarm switches (GameSettingPushInGameAlarmItemList,
		/// its rows made in its Awake), and the all-on switches of each kind (the list's OnClickAll… answer their taps).
		/// </summary>
		static GameObject NotificationTab(GameObject _window)
		{
			GameObject _notification = Child(_window, "GameSettingNotificationContain", false);
			GameSettingPushInGameAlarmItemList _alarms = PanelList<GameSettingPushInGameAlarmItemList>(_notification, "PushInGameAlarmItemList");
			_alarms._objectAllPushButton = AlarmSwitch(_notification, "AllPushButton");
			_alarms._objectAllInGameAlarmButton = AlarmSwitch(_notification, "AllInGameAlarmButton");
			return _notification;
		}

		/// <summary>A notification switch (SetButton): its label reads on or off, its background takes the on or off sprite.</summary>
		internal static GameObject AlarmSwitch(GameObject _parent, string _name)
		{
			GameSettingPushInGameAlarmButton _switch = AddChild<GameSettingPushInGameAlarmButton>(_parent, _name, true);
			Labels(_switch._objectButtonText);
			Sprites(_switch._objectButtonBackground);
			_switch._buttonActiveSpriteName = "button_on";
			_switch._buttonUnActiveSpriteName = "button_off";
			return _switch.gameObject;
		}
	}
}
