/*
 * A Unity window that confirms an account reset by making the user type back a number drawn
 * between 10000 and 99999 from a random generator seeded with the user's index. Typed input
 * arrives through a shared keypad that calls back SetInputNumber. On confirm, a mismatch shows a
 * timed message, a stored reset time shows a notice and closes the window, and otherwise a reset
 * request is sent.
 */
using System;
using UnityEngine;
public class UserAccountResetWindow : MonoBehaviour
{
	private string _resetCodeString;

	public GameObject _objectButtonCode;

	public UILabel _labelInputText;

	public UILabel _labelResetInfo;

	public UILabel _labelResetMatchText;

	private GameObject _objectKeyPad;

	private int _resetMin;

	private long _matchNumber;

	private void Awake()
	{
		// Integer division gives whole minutes, e.g. 90 seconds becomes 1.
		_resetMin = GameDefaultData.Data._accountResetSeconds / 60;
		_labelResetInfo.text = LocalTextData.GetLocalText(1766).Replace("@", _resetMin.ToString());
		SetMachNumber();
	}

	private void SetMachNumber()
	{
		WellRandom wellRandom = new WellRandom((long)UserDataManager.UserData.GetUserIndex());
		int low = 10000;
		int high = 99999;
		_matchNumber = wellRandom.GetRandom(low, high);
		_labelResetMatchText.text = _matchNumber.ToString();
	}

	public void OnClickConfirm()
	{
		if (!_labelInputText.text.Equals(_matchNumber.ToString()))
		{
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1767), null, MsgBoxType.MSG_TIMECLOSE, 1.5f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
		}
		else if (UserDataManager.LoadAccountResetTime() > 0)
		{
			// A positive stored reset time is treated as a reset already pending, so no second
			// request is sent.
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1768).Replace("@", _resetMin.ToString()), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			// SendMessage reaches OnClose below, which deactivates this window.
			base.gameObject.SendMessage("OnClose");
		}
		else
		{
			// On failure, OnCompleteFailed clears the typed number so the user must enter it
			// again.
			WebServerModule.instance.Request(new UserAccountResetRequest(_labelInputText.text, OnCompleteFailed));
		}
	}

	public void OpenNumberKeyPad()
	{
		if (_objectKeyPad == null)
		{
			// The keypad is created once and then reused; "SetInputNumber" names the method it
			// calls back by message.
			_objectKeyPad = NumberKeyBoardManager.GetObjectKeyboard(base.gameObject, _labelInputText, 10, "SetInputNumber", NumberKeyboardType.NKBT_STRINGKEYBOARD, KeyBoardPopUpWindow.KBPUW_NONE);
		}
		else
		{
			NumberKeyBoardManager.SetNumberKeyBoardData(_objectKeyPad, base.gameObject, _labelInputText, 10, "SetInputNumber", NumberKeyboardType.NKBT_STRINGKEYBOARD, KeyBoardPopUpWindow.KBPUW_NONE);
		}
	}

	private void SetInputNumber(string _inputText)
	{
		_objectKeyPad.SetActive(value: false);
		_labelInputText.text = _inputText;
	}

	public void OnClose()
	{
		base.gameObject.SetActive(value: false);
	}

	private void OnCompleteFailed()
	{
		_labelInputText.text = string.Empty;
	}

	private void OnDisable()
	{
		// Clearing here means a reopened window starts with an empty input.
		_labelInputText.text = string.Empty;
	}
}
