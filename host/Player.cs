// The player's taps that the start waits on, made once each frame: the download prompt's OK, a
// sign-in button once the login screen shows them, and a new player's prologue (next once a text is
// shown, a nickname and its confirmation, closing the bonus cards). Also tells when the lobby is reached.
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

			PrologStepManager _prolog = Object.FindObjectOfType(typeof(PrologStepManager)) as PrologStepManager;
			if (_prolog != null)
			{
				PrologStep(_prolog);
			}

			return SceneManager.GetActiveScene().buildIndex == (int)LevelType.LT_LOBBY && LoadingManager.IsNotChangeLevel() == false;
		}

		/// <summary>The prologue's taps: the next button, the nickname screen's entry and OK, the confirmation's OK, the bonus window's close.</summary>
		static void PrologStep(PrologStepManager _prolog)
		{
			foreach (GameObject _box in new[] { _prolog._objectPrologTextBox, _prolog._objectMentTextBox })
			{
				if (_box.activeInHierarchy && _box.GetComponent<PrologTextBox>()._labelMent.alpha >= 1f)
				{
					Debug.Log("[player] taps next");
					_prolog.OnClickButton();
				}
			}

			CreateNickName _nickName = _prolog._objectCreateNickName.GetComponent<CreateNickName>();
			MessageBox _confirm = _nickName._objectMsgBox.GetComponent<MessageBox>();
			if (_prolog._objectCreateNickName.activeInHierarchy && _nickName._inputScript.value.Length == 0)
			{
				Debug.Log("[player] enters the nickname Newbie and taps OK");
				_nickName._inputScript.value = "Newbie";
				_nickName.OnOK();
			}
			else if (_confirm._buttonOK.activeInHierarchy)
			{
				Debug.Log("[player] taps OK on the nickname confirmation");
				_confirm.OnOk();
			}

			RandomBoxUseWindow _bonus = _prolog._objectRandomBoxUseWindow.GetComponent<RandomBoxUseWindow>();
			if (_bonus._objectButtonClose.activeInHierarchy)
			{
				Debug.Log("[player] taps close on the bonus cards");
				_bonus.OnClose();
			}
		}
	}
}
