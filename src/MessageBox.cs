/*
 * Runs the shared popup message box. Callers deliver a MessageBoxData to SetMessageBox, which
 * closes other boxes, sizes the window to the label height, fades in and shows the buttons the
 * MsgBoxType calls for. The OnClose, OnOk, OnX and OnGlobal handlers and the TimeClose timer all
 * end in HidePopup. HidePopup turns the stored _msgCommandType into OnMsgOk, OnMsgX or
 * OnCloseMessageBox on the requesting object, and _isHideProcess keeps that dispatch to one run
 * per shown message.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// _gameObject receives the result messages. _msgReserveCommandType is the command reported when a
/// timed box expires or OnClose closes a box that has buttons.
/// </summary>
public class MessageBoxData
{
	public string			_message;
	public GameObject		_gameObject;
	public MsgBoxType		_msgType;
	public float			_closeSec;
	public MsgCommandType	_msgReserveCommandType;

	public Color32			_labelTopColor;
	public Color32			_labelBottomColor;

	public string			_buttonOkText;
	public string			_buttonXText;

	public string			_iconPath				= "GUI1*textbar_char1";

	public MessageBoxData(string _m, GameObject _go = null, MsgBoxType _type = MsgBoxType.MSG_BASE, float _seconds = 0f, MsgCommandType _reserveType = MsgCommandType.MCT_NONE, string _okText = "", string _xText = "", string _icon = "GUI1*textbar_char1")
	{
		_message				= _m;
		_gameObject				= _go;
		_msgType				= _type;
		_closeSec				= _seconds;
		_msgReserveCommandType	= _reserveType;

		_buttonOkText			= _okText;
		_buttonXText			= _xText;

		_iconPath				= _icon;

		_labelTopColor			= new Color32(254, 252, 230, 255);
		_labelBottomColor		= new Color32(247, 223, 154, 255);
	}

	/// <summary>
	/// Button captions come from local text codes. _iconPath is not assigned here, so it keeps its
	/// field initializer value.
	/// </summary>
	public MessageBoxData(string _m, GameObject _go, MsgBoxType _type, float _seconds, int _okLocalCode, int _xLocalCode)
	{
		_message				= _m;
		_gameObject				= _go;
		_msgType				= _type;
		_closeSec				= _seconds;
		_msgReserveCommandType	= MsgCommandType.MCT_NONE;

		_buttonOkText			= LocalTextData.GetLocalText(_okLocalCode);
		_buttonXText			= LocalTextData.GetLocalText(_xLocalCode);

		_labelTopColor			= new Color32(254, 252, 230, 255);
		_labelBottomColor		= new Color32(247, 223, 154, 255);
	}

	/// <summary>
	/// _iconPath is not assigned here either and keeps its initializer value; only this overload
	/// takes custom gradient colors.
	/// </summary>
	public MessageBoxData(string _m, GameObject _go, MsgBoxType _type, float _seconds, Color32 _topColor, Color32 _bottomColor, string _okText = "", string _xText = "")
	{
		_message				= _m;
		_gameObject				= _go;
		_msgType				= _type;
		_closeSec				= _seconds;

		_buttonOkText			= _okText;
		_buttonXText			= _xText;

		_msgReserveCommandType	= MsgCommandType.MCT_NONE;
		_labelTopColor			= _topColor;
		_labelBottomColor		= _bottomColor;
	}
}

public class MessageBox : MonoBehaviour
{
	public GameObject	_buttonX;
	public GameObject	_buttonOK;
	public GameObject	_background;

	public GameObject	_objectIcon;
	public Transform	_tranIcon;
	public UILabel		_labelMent;
	public UISprite		_spriteWindow;
	public UISprite		_spriteWindow2;
	public Vector3		_buttonXPosition;
	public Vector3		_buttonOKPosition;
	public Vector2		_windowSize;
	public Vector2		_windowSize2;

	public int			_fontHeight;

	/// <summary>
	/// This is assigned only in SetMessageBox and never set back to null, so null means no message
	/// has been shown yet.
	/// </summary>
	MessageBoxData		_messageData				= null;
	/// <summary>
	/// OnOk, OnX and OnGlobal set MCT_OK or MCT_X only after they find the target active. Each new
	/// message resets this to MCT_NONE.
	/// </summary>
	MsgCommandType		_msgCommandType				= MsgCommandType.MCT_NONE;

	public float		_fadeEffectSec				= 0.25f;

	/// <summary>
	/// Stops HidePopup from running twice for one message, for example when a button press and
	/// TimeClose both fire. It is cleared by a new message and on disable.
	/// </summary>
	bool				_isHideProcess				= false;

	void OnDestroy()
	{
		StopAllCoroutines();
		BackButtonManager.CloseWindow(this.gameObject);
	}
	void OnEnable()
	{
		if(SavingModeControll.instance != null)
		{
			SavingModeControll.instance.SetDisableSavingMode();
		}
		
		BackButtonManager.OpenWindow(this.gameObject);
	}

	void OnDisable()
	{
		_isHideProcess			= false;

		// Clearing _isHideProcess above and stopping TimeClose here means a box that is re-enabled
		// does not carry the old hide state or a stale timer.
		StopAllCoroutines();

		if(SavingModeControll.instance != null)
		{
			SavingModeControll.instance.StartCoroutineAutoSavingMode();
		}
		
		BackButtonManager.CloseWindow(this.gameObject);
	}

	IEnumerator TimeClose()
	{
		// _closeSec is read when the wait starts, so SetTextChange restarts the coroutine to get a
		// full new wait.
		yield return new WaitForSeconds(_messageData._closeSec);
		HidePopup();
	}

	void HidePopup()
	{
		if(_isHideProcess)
		{
			return;
		}
		_isHideProcess			= true;

		// The string overload matches the string StartCoroutine call, and it cancels a pending
		// timer when a button closes the box first.
		StopCoroutine("TimeClose");

		_background.SetActive(false);

		if(gameObject.activeInHierarchy == true)
		{
			gameObject.SendMessage("InActiveProcess");
		}

		// Handlers set MCT_OK or MCT_X only after seeing the target non-null and active;
		// activeInHierarchy is checked again because the target may have been deactivated since.
		if(_msgCommandType == MsgCommandType.MCT_OK)
		{
			if(_messageData._gameObject.activeInHierarchy == true)
			{
				_messageData._gameObject.SendMessage("OnMsgOk");
			}
		}
		else if(_msgCommandType == MsgCommandType.MCT_X)
		{
			if(_messageData._gameObject.activeInHierarchy == true)
			{
				_messageData._gameObject.SendMessage("OnMsgX");
			}
		}
		else if(_messageData != null && _messageData._gameObject != null && _messageData._gameObject.activeInHierarchy == true)
		{
			_messageData._gameObject.SendMessage("OnCloseMessageBox", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// 메시지를 세팅한 후 팝업시킨다.
	/// </summary>
	void SetMessageBox(MessageBoxData _data)
	{
		// This is cleared before the quit check, so even a message that the check rejects re-arms
		// HidePopup.
		_isHideProcess		= false;

		// 종료 메시지는 중복해서 출력하지 않는다.
		if(_messageData != null && _messageData._msgType == MsgBoxType.MSG_QUIT)
		{
			// _messageData is only ever replaced below, so once a MSG_QUIT message is set, every
			// later call stops at this return.
			return;
		}

		// 기존 메시지박스가 있다면, 종료시킨다.
		if(FindObjectManager.instance)
		{
			FindObjectManager.instance.OnCloseOtherMessageBox();
		}

		// 진행중이던 코루틴 프로세스를 삭제한다.
		StopAllCoroutines();

		// 진행 중이던 액션 스크립트가 있다면 삭제한다.
		gameObject.SendMessage("StopAllProcess");

		// The color is set to 0 before ActiveProcess starts its fade over _fadeEffectSec.
		gameObject.SendMessage("SetColor", 0.0f);

		_messageData		= _data;
		_msgCommandType		= MsgCommandType.MCT_NONE;

		_background.SetActive(true);

		_labelMent.text		= _data._message;
		_labelMent.gradientTop		= _data._labelTopColor;
		_labelMent.gradientBottom	= _data._labelBottomColor;

		// With _fontHeight 24 and a label height of 72, the gap is 48, so a window y of 200
		// becomes a height of 248.
		int		heightGap			= _labelMent.height - _fontHeight;

		_spriteWindow.height		= (int)_windowSize.y + heightGap;
		_spriteWindow2.height		= (int)_windowSize2.y + heightGap;

		_objectIcon.SetActive(true);

		_objectIcon.SendMessage("ChangeSpriteByPath", _data._iconPath);
		// The icon's y is half the new window height; for example, a height of 248 puts it at 124.
		_tranIcon.localPosition		= new Vector3(0.0f, (float)(_spriteWindow.height * 0.5f), 0.0f);

		gameObject.SendMessage("ActiveProcess", _fadeEffectSec);

		switch(_messageData._msgType)
		{
		case MsgBoxType.MSG_BASE:
		case MsgBoxType.MSG_SHADOW_OK:
		case MsgBoxType.MSG_QUIT:
			_buttonX.SetActive(false);
			_buttonOK.SetActive(false);
			break;
		case MsgBoxType.MSG_OK:
			_buttonX.SetActive(false);
			_buttonOK.SetActive(true);
			_buttonOK.SendMessage("SetText", _data._buttonOkText);
			// Buttons drop by half the gap, so a gap of 48 lowers the button by 24. A lone OK
			// button is centered at x 0, whereas MSG_YESNO uses _buttonOKPosition.x.
			_buttonOK.transform.localPosition		= new Vector3(0, _buttonOKPosition.y - ((_labelMent.height - _fontHeight) * 0.5f), 0);
			break;
		case MsgBoxType.MSG_YESNO:
			_buttonX.SetActive(true);
			_buttonX.SendMessage("SetText", _data._buttonXText);
			_buttonX.transform.localPosition		= new Vector3(_buttonXPosition.x, _buttonXPosition.y - ((_labelMent.height - _fontHeight) * 0.5f), 0);
			_buttonOK.SetActive(true);
			_buttonOK.SendMessage("SetText", _data._buttonOkText);
			_buttonOK.transform.localPosition		= new Vector3(_buttonOKPosition.x, _buttonOKPosition.y - ((_labelMent.height - _fontHeight) * 0.5f), 0);
			break;
		case MsgBoxType.MSG_TIMECLOSE:
			_buttonX.SetActive(false);
			_buttonOK.SetActive(false);

			// The reserved command is stored only when the target is active now, so it is what
			// HidePopup reports after the timer ends.
			if(_messageData._gameObject != null && _messageData._gameObject.activeInHierarchy == true)
			{
				// 팝업 종료 후 다른 액션을 수행하는 것을 대비해 명령 코드를 저장해 둔다.
				_msgCommandType	= _messageData._msgReserveCommandType;
			}

			// The timer is started by name so that HidePopup and SetTextChange can stop it with
			// the string overload.
			StartCoroutine("TimeClose");
			break;
		}
	}

	void SetTextChange(string _text)
	{
		_labelMent.text		= _text;

		// Only timed boxes react here. The window height is not recomputed, so longer text keeps
		// the size set by SetMessageBox.
		switch(_messageData._msgType)
		{
		case MsgBoxType.MSG_TIMECLOSE:
			StopCoroutine("TimeClose");
			StartCoroutine("TimeClose");
			break;
		}
	}

	/// <summary>
	/// 팝업을 종료한다.
	/// </summary>
	public void OnClose()
	{
		// With no message ever set, HidePopup falls through to its last branch, whose null checks
		// skip sending anything.
		if(_messageData == null)
		{
			HidePopup();
			return;
		}

		// 우측 상단의 X 버튼 클릭 시, 기본형/시간제 형식의 팝업일 경우 자동으로 팝업을 닫는다.
		if(_messageData._msgType == MsgBoxType.MSG_BASE || _messageData._msgType == MsgBoxType.MSG_TIMECLOSE)
		{
			// _msgCommandType is left unchanged here, so a timed box still reports the reserve
			// command that SetMessageBox stored.
			HidePopup();
		}
		else
		{
			
			if(_messageData._gameObject != null && _messageData._gameObject.activeInHierarchy == true)
			{
				// 팝업 종료 후 다른 액션을 수행하는 것을 대비해 명령 코드를 저장해 둔다.
				_msgCommandType	= _messageData._msgReserveCommandType;
			}

			// 버튼은 팝업 종료 시 자동으로 숨긴다.
			_buttonX.SetActive(false);
			_buttonOK.SetActive(false);

			
			HidePopup();
		}
	}

	/// <summary>
	/// 팝업을 종료하고 팝업을 생성시킨 게임오브젝트의 지정된 함수로 메시지를 보낸다.
	/// </summary>
	public void OnOk()
	{
		_buttonX.SetActive(false);
		_buttonOK.SetActive(false);

		// The buttons are already hidden, so with no data or no target object the box stays open
		// without buttons.
		if(_messageData == null)
		{
			return;
		}

		if(_messageData._gameObject == null)
		{
			return;
		}

		if(_messageData._gameObject.activeInHierarchy == true)
		{
			// An inactive target leaves MCT_NONE in place, and HidePopup's last branch also finds
			// the target inactive, so nothing is sent.
			_msgCommandType		= MsgCommandType.MCT_OK;
		}

		HidePopup();
	}

	/// <summary>
	/// 팝업을 종료하고 팝업을 생성시킨 게임오브젝트의 지정된 함수로 메시지를 보낸다.
	/// </summary>
	public void OnX()
	{
		// 버튼은 팝업 종료 시 자동으로 숨긴다.
		_buttonX.SetActive(false);
		_buttonOK.SetActive(false);

		if(_messageData == null)
		{
			return;
		}

		if(_messageData._gameObject == null)
		{
			return;
		}

		if(_messageData._gameObject.activeInHierarchy == true)
		{
			// The same rule as OnOk applies: an inactive target means no OnMsgX is sent.
			_msgCommandType		= MsgCommandType.MCT_X;
		}

		HidePopup();
	}

	/// <summary>
	/// 팝업을 종료하고, 확인 형식의 팝업이면 팝업을 생성시킨 게임오브젝트로 MCT_OK 메시지를 보낸다.
	/// </summary>
	public void OnGlobal()
	{
		if(_messageData == null)
		{
			return;
		}

		// 현재는 오직 MCT_OK 이벤트만을 보내지만, 다른 메시지가 필요하다면 MCT_X등 명령코드를 추가로 생성하여 체크하는 방식을 채용하면 된다.
		MessageBoxData	msgData = _messageData;

		// Yes/no boxes ignore this handler and need an explicit OK or X press.
		if(msgData._msgType == MsgBoxType.MSG_YESNO)
		{
			return;
		}

		// 기본형/시간제 형식의 팝업일 경우 자동으로 팝업을 닫는다.
		if(msgData._msgType == MsgBoxType.MSG_BASE || msgData._msgType == MsgBoxType.MSG_TIMECLOSE)
		{
			HidePopup();
		}
		else
		{
			// 버튼은 팝업 종료 시 자동으로 숨긴다.
			_buttonX.SetActive(false);
			_buttonOK.SetActive(false);

			// For the OK, SHADOW_OK and QUIT types this always reports MCT_OK, not the reserve
			// command that OnClose would use.
			if(msgData._gameObject != null && msgData._gameObject.activeInHierarchy == true)
			{
				// 팝업 종료 후 다른 액션을 수행하는 것을 대비해 명령 코드를 저장해 둔다.
				_msgCommandType	= MsgCommandType.MCT_OK;
			}

			HidePopup();
		}
	}
}
