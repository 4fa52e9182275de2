/*
 * Confirmation window for the download size: SetWarningWindow fills the @ with the megabytes (12.5
 * reads 12.50), OK sends OnMsgOk to the patch manager, and cancel or OnClose quits. It registers
 * with BackButtonManager while enabled.
 */
using UnityEngine;

public class AppPatchWarningBox : MonoBehaviour {
    public GameObject _objectAppPatchManager;
    public UILabel _labelContentLength;

    void OnEnable() {
        BackButtonManager.OpenWindow(gameObject);
    }

    void OnDisable() {
        BackButtonManager.CloseWindow(gameObject);
    }

    void OnClose() {
        OnClickCancle();
    }

    void SetWarningWindow(float _totalContentLength) {
        string _text		= AppPatchTextData.GetLocalText((int)AppPatchTextDataList.ATT_BUNDLE_SIZE);
        _text				= _text.Replace("@", _totalContentLength.ToString("N2"));
        _labelContentLength.text = _text;
    }

    public void OnClickOk() {
        _objectAppPatchManager.SendMessage("OnMsgOk");
    }

    public void OnClickCancle() {
        Application.Quit();
    }
}
