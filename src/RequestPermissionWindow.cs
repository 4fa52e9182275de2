/*
 * Permission prompt with two modes held in _type. In the request view, OK asks the platform plugin
 * for permission. In the quit view, OK opens the permission settings and rechecks shortly
 * afterwards. Callers choose the mode by sending SetRequestWindow or SetApplicationQuitWindow,
 * which also set the button labels, icon and text. Cancelling leads to a yes/no quit confirmation
 * when a FindObjectManager exists, and quits the application directly when none does.
 */
using UnityEngine;
using System.Collections;

public class RequestPermissionWindow : MonoBehaviour {
	
	public UISprite		_spriteIcon;
	public UILabel		_labelText;
	public GameObject	_objectButtonOk;
	public GameObject	_objectButtonX;
	public string		_iconName1;
	public string		_iconName2;
	public Vector3		_targetPos;

	RequestPermissiionType _type;
	enum RequestPermissiionType {
		RPT_NONE,
		RPT_QUIT
	}
	
	void SetRequestWindow() {
		_type = RequestPermissiionType.RPT_NONE;
		_objectButtonOk.SendMessage("SetText", AppPatchTextData.GetLocalText(30));
		_objectButtonX.SendMessage("SetText", AppPatchTextData.GetLocalText(33));
		_spriteIcon.spriteName	= _iconName1;
		_labelText.text			= AppPatchTextData.GetLocalText(50);
	}
	
	void SetApplicationQuitWindow() {
		_type = RequestPermissiionType.RPT_QUIT;
		_objectButtonOk.SendMessage("SetText", AppPatchTextData.GetLocalText(131));
		_objectButtonX.SendMessage("SetText", AppPatchTextData.GetLocalText(33));
		_spriteIcon.spriteName	= _iconName2;
		_labelText.text			= AppPatchTextData.GetLocalText(51);
	}
	
	public void OnClickOK() {
		if(_type == RequestPermissiionType.RPT_NONE) {
			BrowndustPluginManager.Instance.OnRequestPermission();
			gameObject.SetActive( false );
		}
		else {
			BrowndustPluginManager.Instance.OnGoPermissionSetting();
			// Stopping by name first keeps only one pending check when OK is pressed again within
			// the delay.
			StopCoroutine("CheckDelayPermission");
			StartCoroutine("CheckDelayPermission");
		}
	}
	
	IEnumerator CheckDelayPermission() {
		// The loading circle stays up through the 0.5 s wait and the recheck.
		GameUtil.ActiveLoadingCircle(true);
		yield return new WaitForSeconds(0.5f);
		BrowndustPluginManager.Instance.OnCheckPermission();
		GameUtil.ActiveLoadingCircle(false);
	}
	
	public void OnClickCancle() {
		if(_type == RequestPermissiionType.RPT_NONE) {
			if(FindObjectManager.instance) {
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(AppPatchTextData.GetLocalText(45),
																			gameObject,
																			MsgBoxType.MSG_YESNO,
																			0,
																			MsgCommandType.MCT_X,
																			AppPatchTextData.GetLocalText(33),
																			AppPatchTextData.GetLocalText(32),
																			"GUI1*textbar_char1"));
			}
			else {
				OnAppQuit();
			}
		}
		else {
			OnClose();
		}
	}
	
	void OnClose() {
		// Closing the request view does not quit; it turns the window into the quit view, so a
		// second cancel asks for confirmation.
		if(_type == RequestPermissiionType.RPT_NONE) {
			SetApplicationQuitWindow();
		}
		else {
			if(FindObjectManager.instance) {
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(AppPatchTextData.GetLocalText(45),
																			gameObject,
																			MsgBoxType.MSG_YESNO,
																			0,
																			MsgCommandType.MCT_X,
																			AppPatchTextData.GetLocalText(33),
																			AppPatchTextData.GetLocalText(32),
																			"GUI1*textbar_char1"));
			}
			else {
				OnAppQuit();
			}
		}
	}
	
	void OnMsgOk() {
		OnAppQuit();
	}
	
	void OnMsgX() {
	}
	
	void OnAppQuit() {
		Application.Quit();
	}
}
