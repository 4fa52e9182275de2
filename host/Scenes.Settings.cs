// The lobby's settings window (its settings panel with an on/off button, the account code window and
// the logout button), the logout confirmation, and the button that opens the settings.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		static void BuildLobbySettings(GameObject _uiRoot)
		{
			GameObject _window = Child(s_modals, "OptionWindow - Modal", false);
			GameObject _setting = Child(_window, "GameSettingContain", false);
			GameSettingContain _contain = Add<GameSettingContain>(_setting);
			GameSettingButtonItem _vibration = AddChild<GameSettingButtonItem>(_setting, "VibrationButton", true);
			_vibration._setButtonType = GameSettingType.GST_VIBRATION;
			_contain._objectSettingButtons = new[] { Fill(_vibration).gameObject };

			UserAccountChangeWindow _account = AddChild<UserAccountChangeWindow>(_window, "UserAccountChangeWindow", false);
			_account._objectCodeInteraction = Fill(AddChild<UserAccountChangeCodeInteraction>(_window, "CodeInteraction", false)).gameObject;
			_contain._objectAccountChangeWindow = _account.gameObject;
			// The recovery button opens the shop's recovery reward window (built by BuildLobbyShop, before this).
			_contain._objectRecoveryRewardWindow = s_recoveryRewardWindow;
			Fill(_contain);
			AddTabWindow(_window, _setting);

			GameLogOutWindow _logOut = AddChild<GameLogOutWindow>(s_modals, "GameLogOutWindow - Modal", false);
			AddChild<PlatformLogOutButton>(_setting, "LogOutButton", true)._objectLogOutWindow = _logOut.gameObject;

			LobbyButtonTabLink _link = LobbyTabLink(_uiRoot, "OptionButton", _window);
			_link._isTab = true;
			_link._callFunction = string.Empty;
		}
	}
}
