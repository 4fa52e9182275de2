/*
 * Shows a window that compares the account already linked to a platform login with the current
 * user, then runs a two-step flow through message boxes. SetGearingInfo stores the
 * PlatformGearingData and fills the labels. OK opens a yes/no warning, and confirming it hands
 * control to PlatformManager with this gameObject. A later completion opens a quit-style box, and
 * confirming that one fades the screen and loads level 1. _msgBoxType records which box was opened
 * last, and OnMsgOk and OnClose branch on it.
 */
using UnityEngine;
public class AccountGearingWindow : MonoBehaviour
{
	private enum AccountGearingWindowMsgType
	{
		AGWMT_WARRNING,
		AGWMT_REGAME
	}

	public UILabel _labelTitle;
	public UILabel _gearingWorrningInfo;
	public UILabel _labelPrevText;
	public UILabel _labelPrevInfo;
	public UILabel _labelCurrentInfo;
	/// <summary>
	/// Starts at AGWMT_WARRNING, its enum default, so OnClose cancels the linking even if no box
	/// was ever opened.
	/// </summary>
	private AccountGearingWindowMsgType _msgBoxType;
	private PlatformGearingData _data;
	private void SetGearingInfo(PlatformGearingData _platformGearingData)
	{
		_data = _platformGearingData;
		SetWindowText();
		_labelPrevInfo.text = _data.GetAlreadyAccountInfo();
		// Builds "{ID} {level}{text 1121} / {text 2233} {jewelry}" from the current user data;
		// only the previous-account line comes from _data.
		_labelCurrentInfo.text = string.Format("{0} {1}{2} / {3} {4}", UserDataManager.UserData.GetID(), UserDataManager.UserData.GetLevel(), LocalTextData.GetLocalText(1121), LocalTextData.GetLocalText(2233), UserDataManager.UserData.GetJewelry());
	}
	public void OnClickOk()
	{
		if ((bool)FindObjectManager.instance)
		{
			_msgBoxType = AccountGearingWindowMsgType.AGWMT_WARRNING;
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.RepleaceStringByPlatformLoginType(_data._type, LocalTextData.GetLocalText(1700)), base.gameObject, MsgBoxType.MSG_YESNO, 0f, 2173, 1693));
		}
	}
	public void OnClose()
	{
		if (_msgBoxType == AccountGearingWindowMsgType.AGWMT_WARRNING)
		{
			// Cancels only while the warning box is the current one; once the quit box has been
			// opened, closing does nothing here.
			PlatformManager.OnCancleAccoutGearing();
		}
	}
	private void OnMsgOk()
	{
		if (_msgBoxType == AccountGearingWindowMsgType.AGWMT_WARRNING)
		{
			PlatformManager.OnLoginByMemberChoice(base.gameObject, false);
		}
		else
		{
			BlackScene.instance.SetFadeIn(OnCompleteFadeIn);
		}
	}
	private void OnMsgX()
	{
	}
	private void OnCompleteFadeIn()
	{
		LoadingManager.LoadLevelDirect(1, string.Empty);
	}
	private void OnRequestPlatformLogin()
	{
		GameUtil.Log("OnRequestPlatformLogin");
		WebServerModule.instance.Request(new PlatformLoginRequest(base.gameObject, null));
	}
	private void OnCompletePlatformLoginByOtherId()
	{
		if ((bool)FindObjectManager.instance)
		{
			_msgBoxType = AccountGearingWindowMsgType.AGWMT_REGAME;
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1317), base.gameObject, MsgBoxType.MSG_QUIT, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}
	private void SetWindowText()
	{
		_labelTitle.text = LocalTextData.RepleaceStringByPlatformLoginType(_data._type, LocalTextData.GetLocalText(2192));
		_labelPrevText.text = LocalTextData.RepleaceStringByPlatformLoginType(_data._type, LocalTextData.GetLocalText(2193));
		_gearingWorrningInfo.text = LocalTextData.RepleaceStringByPlatformLoginType(_data._type, LocalTextData.GetLocalText(2195));
	}
}
