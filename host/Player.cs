// The player's taps that the start waits on, made once each frame: the download prompt's OK, and a
// sign-in button once the login screen shows them. Also tells when the lobby is reached.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	public static class Player
	{
		static GameObject s_tappedLoginButton;

		/// <summary>Taps what waits on a tap; true once the lobby scene is active and its loading is done.</summary>
		public static bool Step()
		{
			AppPatchWarningBox _warning = Object.FindObjectOfType(typeof(AppPatchWarningBox)) as AppPatchWarningBox;
			if (_warning != null)
			{
				Debug.Log("[player] taps OK on the download prompt");
				_warning.OnClickOk();
			}

			LoginInterface _login = Object.FindObjectOfType(typeof(LoginInterface)) as LoginInterface;
			if (_login != null && _login._objectGoogleLoginButton.activeInHierarchy && s_tappedLoginButton != _login._objectGoogleLoginButton)
			{
				Debug.Log("[player] taps the sign-in button");
				s_tappedLoginButton = _login._objectGoogleLoginButton;
				_login._objectGoogleLoginButton.SendMessage("OnClickPlatfomrLoginButton");
			}

			return SceneManager.GetActiveScene().buildIndex == (int)LevelType.LT_LOBBY && LoadingManager.IsNotChangeLevel() == false;
		}
	}
}
