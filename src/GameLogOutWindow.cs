/*
 * Confirms a logout: OK calls a PlatformManager logout routine, chosen by AppLocaleData.IsGlobal,
 * with this window's object; a completed logout fades the screen and loads level 1, and a failure
 * shows its text in a message box.
 */
using UnityEngine;

public class GameLogOutWindow : MonoBehaviour
{
	private bool _isLogout;

	private void OnEnable()
	{
		_isLogout = false;
	}

	public void OnClose()
	{
		// Once logout has completed, closing is refused so the window stays up through the fade.
		if(_isLogout)
		{
			return;
		}

		gameObject.SetActive(false);
	}

	public void OnClickOk()
	{
		if(AppLocaleData.IsGlobal())
		{
			PlatformManager.OnLogOutByGamePlayId(false, gameObject);
		}
		else
		{
			PlatformManager.OnLogOut(false, gameObject);
		}
	}

	private void OnCompletLogOut()
	{
		_isLogout = true;
		BlackScene.instance.SetFadeIn(OnCompleteFadeIn);
	}

	private void OnCompletFailLogOut(string _text)
	{
		if(FindObjectManager.instance != null)
		{
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(_text, null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
		}
	}

	private void OnCompleteFadeIn()
	{
		LoadingManager.LoadLevelDirect(1);
	}
}
