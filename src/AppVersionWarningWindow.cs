/*
 * A warning window for the app version. SetWarningType shows either one large OK button
 * (AVWT_FORCE) or OK and X buttons, with matching texts. Button clicks are passed on to the login
 * interface as OnMsgOk or OnMsgX.
 */
using UnityEngine;
public class AppVersionWarningWindow : MonoBehaviour
{
	public GameObject _objectLoginInterface;
	public UILabel _labelText;
	public UILabel _labelBigOK;
	public UILabel _labelOK;
	public UILabel _labeX;
	public GameObject _objectBigOK;
	public GameObject _objectOK;
	public GameObject _objectX;

	private AppVersionWarningType _warningType;
	private void OnClose()
	{
		// For a forced warning, closing first asks for confirmation in a yes/no box aimed at this
		// window; any other type closes as X.
		if (_warningType == AppVersionWarningType.AVWT_FORCE)
		{
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(AppPatchTextData.GetLocalText(45), base.gameObject, MsgBoxType.MSG_YESNO, 0f, MsgCommandType.MCT_X, AppPatchTextData.GetLocalText(30), AppPatchTextData.GetLocalText(27), "GUI1*textbar_char1"));
		}
		else
		{
			OnClickX();
		}
	}
	private void SetWarningType(AppVersionWarningType _type)
	{
		_warningType = _type;
		if (_warningType == AppVersionWarningType.AVWT_FORCE)
		{
			_objectOK.SetActive(false);
			_objectX.SetActive(false);
			_objectBigOK.SetActive(true);
			_labelText.text = AppPatchTextData.GetLocalText(25);
			string okText = (_labelOK.text = AppPatchTextData.GetLocalText(30));
			_labelBigOK.text = okText;
			_labeX.text = AppPatchTextData.GetLocalText(33);
		}
		else
		{
			_objectBigOK.SetActive(false);
			_objectOK.SetActive(true);
			_objectX.SetActive(true);
			_labelText.text = AppPatchTextData.GetLocalText(26);
			_labelOK.text = AppPatchTextData.GetLocalText(30);
			_labeX.text = AppPatchTextData.GetLocalText(32);
		}
	}
	public void OnClickOk()
	{
		_objectLoginInterface.SendMessage("OnMsgOk");
	}
	public void OnClickX()
	{
		_objectLoginInterface.SendMessage("OnMsgX");
	}
	private void OnMsgOk()
	{
		// Confirming that box has the same effect as pressing X.
		OnClickX();
	}
	private void OnMsgX()
	{
	}
}
