/*
 * Sets up the buttons at the bottom of the party info window and handles their clicks.
 * SetPartyInvenBasic supplies the party and SetButton supplies a PartyInfoWindowButtonData;
 * SetButton hides every button and then shows those that fit the window type, membership, fullness
 * and password flags. Click handlers check the same stored flags before sending OnJoinRequest,
 * OnAdvertise or OnBattleEnter to the info window. A number keypad fills the password label, whose
 * text goes with the join request, and a coroutine counts down the advertise cooldown on its
 * button label.
 */
using UnityEngine;
using System.Collections;
using System.Text;

/// <summary>
/// Flags that choose the button layout; SetButton stores a copy of them, and the click handlers
/// read that copy later.
/// </summary>
public struct PartyInfoWindowButtonData
{
	public PartyInfoWindowType	_windowType;
	public bool				_isFullMember;
	public bool				_isMyParty;
	public bool				_isPassword;

	public PartyInfoWindowButtonData(PartyInfoWindowType _windowType, bool _isFullMember, bool _isMyParty, bool _isPassword)
	{
		this._windowType			= _windowType;
		this._isFullMember	= _isFullMember;
		this._isMyParty		= _isMyParty;
		this._isPassword	= _isPassword;
	}
}

public class PartyRaidPartyInfoButtonContainer : MonoBehaviour
{
	public GameObject _objectPartyRaidModeWindow;
	public GameObject _objectPartyRaidInfoWindow;

	public UILabel _labelPassword;

	public GameObject _objectPrivateDisable;

	public GameObject _objectPasswordInput;

	public GameObject _objectJoinButton;
	public GameObject _objectJoinText;
	
	public GameObject _objectAdvertiseButton;
	public GameObject _objectAdvertiseText;

	public GameObject _objectBattleEnterButton;
	public GameObject _objectBattleEnterText;

	/// <summary>
	/// The keypad limits input to this length, and OnSubmitPasswordInput accepts only input of
	/// exactly this length.
	/// </summary>
	private const int PASSWORD_LENGTH = 4;
	private GameObject _objectKeyPad = null;
	/// <summary>
	/// Placeholder shown in the password label whenever no valid password has been entered.
	/// </summary>
	private const string _defaultText = "_ _ _ _";
	private PartyInvenBasic _partyInvenBasic = null;
	private PartyInfoWindowButtonData _windowButtonData;

	//------------------------------------------------
	// On Click
	//------------------------------------------------
	public void OnClickBattleEnter()
	{
		// Only the before-attack layout forwards the click, and only while the info window is
		// active; every other layout shows message 6663.
		if(_windowButtonData._windowType == PartyInfoWindowType.PIWT_ATTACK_BEFORE)
		{
			if(_objectPartyRaidInfoWindow != null && _objectPartyRaidInfoWindow.activeInHierarchy)
				_objectPartyRaidInfoWindow.SendMessage("OnBattleEnter");
		}
		else if(FindObjectManager.instance)
		{
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6663),null,MsgBoxType.MSG_SHADOW_OK));
		}
	}

	public void OnClickJoin()
	{
		// Joining is refused for the player's own party or a full one; otherwise the label text is
		// sent as is, which is the placeholder when no password was entered.
		if(_windowButtonData._isMyParty)
		{
			if(FindObjectManager.instance)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6663),null,MsgBoxType.MSG_SHADOW_OK));

			return;
		}

		if(_windowButtonData._isFullMember)
		{
			if(FindObjectManager.instance)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6575),null,MsgBoxType.MSG_SHADOW_OK));

			return;
		}
		
		_objectPartyRaidInfoWindow.SendMessage("OnJoinRequest",_labelPassword.text);
	}

	public void OnClickAdvertise()
	{
		// Nothing happens without a party or a ChannelManager instance.
		if(_partyInvenBasic == null)
			return;

		if(ChannelManager.instance == null)
			return;
		
		if(_partyInvenBasic.AdvertiseRefreshCoolTime > 0)
		{
			if(FindObjectManager.instance)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6698),null,MsgBoxType.MSG_SHADOW_OK));

			return;
		}

		if(_windowButtonData._isFullMember)
		{
			if(FindObjectManager.instance)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6699),null,MsgBoxType.MSG_SHADOW_OK));

			return;
		}

		// 쿨타임 시작
		_partyInvenBasic.AdvertiseRefreshCoolTime = PartyRaidData.Data._partyAdvertiseCoolTime;
		SetAdvertiseButtonText();

		_objectPartyRaidInfoWindow.SendMessage("OnAdvertise");
	}

	public void OpenNumberKeyPad()
	{
		// The keypad is created on first use and reused afterwards, with its target, label, length
		// and "OnSubmitPasswordInput" callback set again on each opening.
		if(_objectKeyPad == null)
		{
			_objectKeyPad = NumberKeyBoardManager.GetObjectKeyboard(gameObject,
																	_labelPassword,
																	PASSWORD_LENGTH,
																	"OnSubmitPasswordInput",
																	NumberKeyboardType.NKBT_STRINGKEYBOARD,
																	KeyBoardPopUpWindow.KBPUW_PASSWORD
																);
		}
		else
		{
			NumberKeyBoardManager.SetNumberKeyBoardData(_objectKeyPad,
															gameObject,
															_labelPassword,
															PASSWORD_LENGTH,
															"OnSubmitPasswordInput",
															NumberKeyboardType.NKBT_STRINGKEYBOARD,
															KeyBoardPopUpWindow.KBPUW_PASSWORD
														);
		}
	}
	
	public void OnSubmitPasswordInput(string _inputText)
	{
		// Reads _objectKeyPad, which OpenNumberKeyPad sets.
		_objectKeyPad.SetActive(false);

		// Empty input or the unchanged placeholder puts the placeholder back and leaves the join
		// button as it was.
		if(_inputText.Length == 0 || _inputText == _defaultText)
		{
			_labelPassword.text = _defaultText;
			return;
		}

		// Only exactly PASSWORD_LENGTH characters enable joining; input "12" has length 2, so it
		// shows message 6538, disables join and resets the label.
		if(_inputText.ToString().Length == PASSWORD_LENGTH)
		{
			_objectJoinButton.SendMessage("SetButtonEnable",true);
			_objectJoinText.SendMessage("SetText",LocalTextData.GetLocalText(6540));
			_labelPassword.text = _inputText.ToString();
		}
		else
		{
			if(FindObjectManager.instance)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6538),null,MsgBoxType.MSG_SHADOW_OK));
			
			_objectJoinButton.SendMessage("SetButtonEnable",false);
			_objectJoinText.SendMessage("SetText",LocalTextData.GetLocalText(6539));
			_labelPassword.text = _defaultText;
		}
	}

	void OnDisable()
	{
		// Resets the buttons and clears the password so the next opening of the window starts
		// blank.
		_objectJoinButton.SetActive(false);
		_objectAdvertiseButton.SetActive(false);
		_objectBattleEnterButton.SetActive(false);
		_objectPasswordInput.SetActive(false);
		_objectPrivateDisable.SetActive(false);
		_labelPassword.text = _defaultText;
	}

	/// <summary>
	/// Must run before SetButton for the advertise, invite and attack layouts and before any
	/// advertise click, because those paths read _partyInvenBasic.
	/// </summary>
	void SetPartyInvenBasic(PartyInvenBasic _partyInvenBasic)
	{
		this._partyInvenBasic = _partyInvenBasic;
	}

	void SetAdvertiseButtonText()
	{
		_objectAdvertiseButton.SetActive(true);
		// The advertise button is enabled only while the party is in progress.
		_objectAdvertiseButton.SendMessage("SetButtonEnable",_partyInvenBasic.IsProgress());

		if(_partyInvenBasic.AdvertiseRefreshCoolTime > 0)
		{			
			StopCoroutine("ProcessRefreshCoolTime");
			StartCoroutine("ProcessRefreshCoolTime",_partyInvenBasic.AdvertiseRefreshCoolTime);
		}
		else
			_objectAdvertiseText.SendMessage("SetText",LocalTextData.GetLocalText(6552));
	}

	/// <summary>
	/// Works like the row countdown, but writes to the advertise label and ends with its ready text
	/// 6552.
	/// </summary>
	IEnumerator ProcessRefreshCoolTime(int _seconds)
	{
		StringBuilder _sb = new StringBuilder();

		while(_seconds > 0)
		{
			_sb.Length = 0;
			_sb.Append(_seconds.ToString()).Append(LocalTextData.GetLocalText(8));

			_objectAdvertiseText.SendMessage("SetText",_sb.ToString());
			
			yield return new WaitForSeconds(1.0f);

			_seconds--;
		}

		_objectAdvertiseText.SendMessage("SetText",LocalTextData.GetLocalText(6552));
	}

	void SetButton(PartyInfoWindowButtonData _buttonData)
	{
		_windowButtonData = _buttonData;

		// Everything is hidden first; a window type not listed below leaves all buttons hidden.
		_objectJoinButton.SetActive(false);
		_objectAdvertiseButton.SetActive(false);
		_objectBattleEnterButton.SetActive(false);
		_objectPasswordInput.SetActive(false);
		_objectPrivateDisable.SetActive(false);

		switch(_buttonData._windowType)
		{
		case PartyInfoWindowType.PIWT_JOIN_BEFORE:
			{
				_objectJoinButton.SetActive(true);
				_objectPasswordInput.SetActive(true);

				// A full party shows the private-disable object and a dimmed join button with text
				// 6658 through SetWidgetColor instead of SetButtonEnable.
				if(_buttonData._isFullMember)
				{
					_objectPrivateDisable.SetActive(true);
					_objectJoinButton.SendMessage("SetWidgetColor",false);
					_objectJoinText.SendMessage("SetText",LocalTextData.GetLocalText(6658));
				}
				else if(_buttonData._isPassword)
				{
					_objectJoinButton.SendMessage("SetButtonEnable",false);
					_objectJoinText.SendMessage("SetText",LocalTextData.GetLocalText(6539));
				}
				else
				{
					// An open party shows the private-disable object and enables join right away.
					_objectPrivateDisable.SetActive(true);
					_objectJoinButton.SendMessage("SetButtonEnable",true);
					_objectJoinText.SendMessage("SetText",LocalTextData.GetLocalText(6540));
				}
			}

			break;

		case PartyInfoWindowType.PIWT_ADVERTISE:
			// Before the party is in progress, joining is disabled with text 6701; the owner sees
			// the advertise button, and others see the password input with the private-disable
			// object.
			if(_partyInvenBasic.IsProgress() == false)
			{
				if(_buttonData._isMyParty)
				{
					SetAdvertiseButtonText();	
				}
				else
				{
					_objectPasswordInput.SetActive(true);
					_objectPrivateDisable.SetActive(true);
				}

				_objectJoinButton.SetActive(true);
				_objectJoinButton.SendMessage("SetButtonEnable",false);
				_objectJoinText.SendMessage("SetText",LocalTextData.GetLocalText(6701));
			}
			else if(_buttonData._isMyParty)
			{
				SetAdvertiseButtonText();
				_objectBattleEnterButton.SetActive(true);
				_objectBattleEnterButton.SendMessage("SetWidgetColor",false);
				_objectBattleEnterText.SendMessage("SetText",LocalTextData.GetLocalText(6658));
			}
			else
			{
				_objectJoinButton.SetActive(true);
				_objectPasswordInput.SetActive(true);

				if(_buttonData._isFullMember)
				{
					_objectPrivateDisable.SetActive(true);
					_objectJoinButton.SendMessage("SetWidgetColor",false);
					_objectJoinText.SendMessage("SetText",LocalTextData.GetLocalText(6658));
				}
				else if(_buttonData._isPassword)
				{
					_objectJoinButton.SendMessage("SetButtonEnable",false);
					_objectJoinText.SendMessage("SetText",LocalTextData.GetLocalText(6539));
				}
				else
				{
					_objectPrivateDisable.SetActive(true);
					_objectJoinButton.SendMessage("SetButtonEnable",true);
					_objectJoinText.SendMessage("SetText",LocalTextData.GetLocalText(6540));
				}
			}

			break;
		case PartyInfoWindowType.PIWT_INVITE:
			// Same layout as the advertise case, except that non-members of a party in progress
			// always get the private-disable object and, when not full, an enabled join button
			// with text 6563 whatever the password flag is.
			if(_partyInvenBasic.IsProgress() == false)
			{
				if(_buttonData._isMyParty)
				{
					SetAdvertiseButtonText();	
				}
				else
				{
					_objectPasswordInput.SetActive(true);
					_objectPrivateDisable.SetActive(true);
				}

				_objectJoinButton.SetActive(true);
				_objectJoinButton.SendMessage("SetButtonEnable",false);
				_objectJoinText.SendMessage("SetText",LocalTextData.GetLocalText(6701));
			}
			else if(_buttonData._isMyParty)
			{
				SetAdvertiseButtonText();
				_objectBattleEnterButton.SetActive(true);
				_objectBattleEnterButton.SendMessage("SetWidgetColor",false);
				_objectBattleEnterText.SendMessage("SetText",LocalTextData.GetLocalText(6658));
			}
			else
			{
				_objectJoinButton.SetActive(true);
				_objectPasswordInput.SetActive(true);
				_objectPrivateDisable.SetActive(true);

				if(_buttonData._isFullMember)
				{
					_objectJoinButton.SendMessage("SetWidgetColor",false);
					_objectJoinText.SendMessage("SetText",LocalTextData.GetLocalText(6658));
				}
				else
				{				
					_objectJoinButton.SendMessage("SetButtonEnable",true);
					_objectJoinText.SendMessage("SetText",LocalTextData.GetLocalText(6563));
				}
			}

			break;
		case PartyInfoWindowType.PIWT_ATTACK_BEFORE:
			// Before the attack the battle-enter button is enabled; after it, the button is shown
			// disabled with text 6659.
			SetAdvertiseButtonText();
			_objectBattleEnterButton.SetActive(true);
			_objectBattleEnterButton.SendMessage("SetButtonEnable",true);
			_objectBattleEnterText.SendMessage("SetText",LocalTextData.GetLocalText(6553));
			break;
		case PartyInfoWindowType.PIWT_ATTACK_AFTER:
			SetAdvertiseButtonText();
			_objectBattleEnterButton.SetActive(true);
			_objectBattleEnterButton.SendMessage("SetButtonEnable",false);
			_objectBattleEnterText.SendMessage("SetText",LocalTextData.GetLocalText(6659));
			break;
		}
	}
}
