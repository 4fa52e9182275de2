/*
 * Runs the publisher terms window shown before login: checkboxes for the policies, privacy and
 * night-time advertising terms, an "agree to all" toggle, links to open each document, and an OK
 * button. On the global locale, the night-term flag starts true and its label text is not set, so
 * only the policies and privacy terms need ticking there. OK requires policies and privacy. It
 * then reports acceptance and the night-term choice to PlatformManager, and either shows the login
 * button or completes the policy step. Closing asks for confirmation and quits the application.
 */
using UnityEngine;

public class CheckPublisherPolicyWindow : MonoBehaviour
{
    public GameObject _objTotalCheck;
    public GameObject _objPolisiesCheck;
    public GameObject _objPrivacyCheck;
    public GameObject _objNightTermCheck;

    public UILabel _labelTitle;
    public UILabel _labelTotalCheck;
    public UILabel _labelPolisiesCheck;
    public UILabel _labelPrivacyCheck;
    public UILabel _labelNightTermCheck;
    public UILabel _labelOkButton;

    public UILabel[] _labelShow;

    private bool _privacy = false;
    private bool _polisies = false;
    private bool _nightTerm = false;
    /// <summary>
    /// Chooses what OnClickOk does after acceptance: true shows the login button, false completes
    /// the policy step.
    /// </summary>
    private bool _directLoginButton = false;

    private string _url_Policies = string.Empty;
    private string _url_Privacy = string.Empty;

	void Awake ()
	{
        // The global locale uses different document text entries from the other locales and marks
        // the night term as already accepted.
        if (AppLocaleData.IsGlobal())
        {
            _url_Policies = AppPatchTextData.GetLocalText(85);
            _url_Privacy = AppPatchTextData.GetLocalText(86);

            _labelTitle.text = AppPatchTextData.GetLocalText(36);
            _labelTotalCheck.text = AppPatchTextData.GetLocalText(37);
            _labelPolisiesCheck.text = AppPatchTextData.GetLocalText(38);
            _labelPrivacyCheck.text = AppPatchTextData.GetLocalText(39);
            _labelOkButton.text = AppPatchTextData.GetLocalText(41);

            _nightTerm = true;
        }
        else
        {
            _url_Policies = AppPatchTextData.GetLocalText(60);
            _url_Privacy = AppPatchTextData.GetLocalText(61);

            _labelTitle.text = AppPatchTextData.GetLocalText(36);
            _labelTotalCheck.text = AppPatchTextData.GetLocalText(37);
            _labelPolisiesCheck.text = AppPatchTextData.GetLocalText(38);
            _labelPrivacyCheck.text = AppPatchTextData.GetLocalText(39);
            _labelNightTermCheck.text = AppPatchTextData.GetLocalText(40);
            _labelOkButton.text = AppPatchTextData.GetLocalText(41);
        }

        string apData = AppPatchTextData.GetLocalText(42);
        for (int i = 0; i < _labelShow.Length; ++i)
        {
            if (_labelShow[i] == null)
                continue;
            _labelShow[i].text = apData;
        }
	}

    /// <summary>
    /// All three flags must be true. On the global locale the night term is already true from
    /// Awake.
    /// </summary>
    private bool IsAllAccepte()
    {
        if (_polisies == false || _privacy == false || _nightTerm == false)
            return false;

        return true;
    }

    private void CloseEventLoginButton(bool _state)
    {
        _directLoginButton = _state;
    }

    // 전체 동의
    public void OnClickAllAccepte()
    {
        // Toggles everything. If all are accepted, policies and privacy are cleared, and the night
        // term is cleared only outside the global locale, where it was never optional. Otherwise
        // all three become true.
        if(IsAllAccepte() == true)
        {
            _privacy = false;
            _polisies = false;

            if (AppLocaleData.IsGlobal())
                _nightTerm = true;
            else
                _nightTerm = false;
        }
        else
        {
            _privacy = true;
            _polisies = true;
            _nightTerm = true;
        }

        _objPrivacyCheck.SetActive(_privacy);
        _objPolisiesCheck.SetActive(_polisies);

        // The night-term checkbox may be absent, so it is null-checked before use.
        if (_objNightTermCheck != null)
        {
            _objNightTermCheck.SetActive(_nightTerm);
        }

        _objTotalCheck.SetActive(IsAllAccepte());
    }
    
    // 프라이버시
    public void OnClickPrivacyCheck()
    {
        // Privacy is the only toggle here that reports its new state straight to PlatformManager.
        _privacy = !_privacy;

        PlatformManager.SetPublisherPolicy(_privacy);

        _objPrivacyCheck.SetActive(_privacy);
        
        _objTotalCheck.SetActive(IsAllAccepte());
    }

    // 폴리시
    public void OnClickPolisiesCheck()
    {
        _polisies = !_polisies;

        _objPolisiesCheck.SetActive(_polisies);

        _objTotalCheck.SetActive(IsAllAccepte());
    }

    // 광고
    public void OnClickNightTermCheck()
    {
        // Does nothing when the night-term checkbox does not exist.
        if (_objNightTermCheck != null)
        {
            _nightTerm = !_nightTerm;

            PlatformManager.SetAdvertiseNightTerm(_nightTerm);

            _objNightTermCheck.SetActive(_nightTerm);

            _objTotalCheck.SetActive(IsAllAccepte());
        }
    }
    
    // 폴리시 보여주기
    public void OnClickPoliciesShow()
    {
        if(WebViewManager.instance)
        {
            WebViewManager.instance.OnOpenEvent(_url_Policies, WebViewType.WVT_NORMAL);
        }
    }

    // 프라이버시 보여주기
    public void OnClickPrivacyShow()
    {
        if (WebViewManager.instance)
        {
            WebViewManager.instance.OnOpenEvent(_url_Privacy, WebViewType.WVT_NORMAL);
        }
    }
    
    // 광고 보여주기
    public void OnClickNightTermShow()
    {
        if (FindObjectManager.instance)
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(AppPatchTextData.GetLocalText(43), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
    }

    // 확인
	public void OnClickOk ()
    {
        // The night term is not required here. It is passed on as the advertising choice instead.
        if(_polisies == true && _privacy == true)
        {
            PlatformManager.SetPublisherPolicy(true);
            PlatformManager.SetTotalAdvertisePolisy(true, _nightTerm);

            if (_directLoginButton == true)
            {
                PlatformManager.SetLoginButton();
            }
            else
            {
                PlatformManager.OnCompletePublisherPolicy();
            }

            gameObject.SetActive(false);
        }
        else
        {
            if (FindObjectManager.instance)
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(AppPatchTextData.GetLocalText(44), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
        }
    }

    // 종료... x버튼
    public void OnClose()
    {
        // Asks for confirmation with a yes/no box targeted at this GameObject.
        StopAllCoroutines();

        if (FindObjectManager.instance)
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(AppPatchTextData.GetLocalText(45), gameObject, MsgBoxType.MSG_YESNO, 0f, MsgCommandType.MCT_NONE, AppPatchTextData.GetLocalText(33), AppPatchTextData.GetLocalText(27), "GUI1*textbar_char1"));
    }

    /// <summary>
    /// Quits the application. It has no caller in this class; OnClose passes this GameObject to the
    /// yes/no box, which can reach it by name.
    /// </summary>
    private void OnMsgOk()
    {
        // 종료처리
        Application.Quit();
    }

    private void OnMsgX()
    {

    }
}
