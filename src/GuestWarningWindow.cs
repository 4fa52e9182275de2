/*
 * Guest login warning popup. Awake fills the title, text and OK labels from local text, with the
 * OK label adapted to the guest login type. OK or close starts the platform login with the data
 * from SetPlatformLoginData, then hides the popup.
 */
using UnityEngine;

public class GuestWarningWindow : MonoBehaviour
{
    public UILabel _labelTitle;
    public UILabel _labelText;
    public UILabel _labelOkButton;

    private PlatformLoginData _data;

    private void Awake()
    {
        _labelTitle.text = AppPatchTextData.GetLocalText((int)TEXT_ID.GUEST_WARNING_TITLE);
        _labelText.text = AppPatchTextData.GetLocalText((int)TEXT_ID.GUEST_WARNING_TEXT);
        _labelOkButton.text = AppPatchTextData.GetReplaceTextByPlatformLoginType(PlatformLoginType.PLT_GUEST, AppPatchTextData.GetLocalText((int)TEXT_ID.GUEST_WARNING_OK));
    }

    void OnClose()
    {
        OnClickOk();
    }

    void SetPlatformLoginData(PlatformLoginData _loginData)
    {
        _data = _loginData;
    }

    public void OnClickOk()
    {
        PlatformManager.OnClickLoginByType(_data);

        this.gameObject.SetActive(false);
    }
}
