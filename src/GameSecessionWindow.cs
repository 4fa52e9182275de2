/*
 * Runs an account-leave confirmation. Awake shows a five-digit code drawn from a generator built
 * on the logged-in user's index, and puts the leave delay into the info text. The user must type
 * the code back, by the number keypad or by submit, before a GameLeaveRequest is sent. Completion
 * starts the platform logout, and a failed logout is retried on a one-second coroutine. Once the
 * retries run out, level 1 is loaded directly, as OnMsgOk also does.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GameSecessionWindow : MonoBehaviour
{
    string _resetCodeString;

    public UILabel _uiInputCode;
    public UILabel _labelResetMatchText;
    public UILabel _labelSecessionInfoText;

    private long _matchNumber;

    private int _currentRetryCount;
    /// <summary>
    /// Limit for _currentRetryCount: with 5, the first logout plus up to four retries run before
    /// level 1 is loaded without logging out.
    /// </summary>
    private readonly int _retryCount = 5;

	private GameObject _objectKeyPad;

    private void Awake()
    {
        SetMachNumber();        

        int _reserveDate = AppURLData.GetGameSecessionDelayDay();
        string _localText = LocalTextData.GetLocalText(6768);
        
        // A delay of -1 or lower leaves the "@" placeholder in the text; otherwise one is added,
        // so a delay of 6 is shown as 7.
        if (_reserveDate > -1)
        {
           _localText =_localText.Replace("@",(_reserveDate+1).ToString());
        } 
       
        _labelSecessionInfoText.text = _localText;

    }
    /// <summary>
    /// 유저인덱스가 현재 로그인한 유저 인덱스이며, 그것과 연산해서, 번호를 표현
    /// 이거 랜덤연산          
    /// </summary>
    void SetMachNumber()
    {
        WellRandom wellRandom = new WellRandom(UserDataManager.UserData.GetUserIndex() + 1L);
        int minNum = 10000; int maxNum = 99999;
       _matchNumber = wellRandom.GetRandom(minNum,maxNum);

        _labelResetMatchText.text = _matchNumber.ToString();
    }


    // 확인버튼
    public void OnClickConfirm()
    {
        // On a mismatch this only shows a message that closes after 1.5 seconds, and nothing is
        // sent to the server.
        if (_uiInputCode.text.Equals(_matchNumber.ToString()) == false)
        {
            if (FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1767), null, MsgBoxType.MSG_TIMECLOSE, 1.5f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));

            }

            return;
        }

        // The server receives the typed text, not _matchNumber, and OnCompleteRequest is passed as
        // the completion callback.
        WebServerModule.instance.Request(new GameLeaveRequest(_uiInputCode.text, gameObject, OnCompleteRequest));
    }

    private void OnCompleteRequest()
    { 
        /// 유저가 전역 구글을 사용중이라면 Unity로 가서 로그아웃을 해줌
        if (AppLocaleData.IsGlobal() == true)
        {
            PlatformManager.OnLogOutByGamePlayId(false, gameObject);
        }
    // 유니티로 가서 게임종료처리    
        else
        {
            PlatformManager.OnLogOut(false, gameObject);
        }
    }


    void OnCompletLogOut()
    {
        if (FindObjectManager.instance)
        {
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6772),gameObject, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));

        }
    }
    void OnCompletFailLogOut(string _text)
    {
        StartCoroutine("RetryLogOut");

    }

    IEnumerator RetryLogOut()
    {
        yield return new WaitForSeconds(1.0f);

        ++_currentRetryCount;
        if (_currentRetryCount < _retryCount)
        {
            if (AppLocaleData.IsGlobal() == true)
                PlatformManager.OnLogOutByGamePlayId(false, gameObject);
            else
                PlatformManager.OnLogOut(false, gameObject);
        }
        else
        {
            LoadingManager.LoadLevelDirect(1, string.Empty);
        }

    }


    void OnMsgOk()
    {
        LoadingManager.LoadLevelDirect(1, string.Empty);
      
    }

    private void OnMsgX()
    {
    }

    public void OnTextSummint()
    {
        OnClickConfirm();
    }

    private void OnCompleteFailed()
    {
        _uiInputCode.text = string.Empty;
    }

    private void OnDisable()
    {
        // Clearing on disable means a reopened window starts with an empty code field.
        _uiInputCode.text = string.Empty;
    }

	public void OpenNumberKeyPad()
	{
		// The keypad is created once and then reused; later opens only rebind it to this window,
		// the input label and the "SetInputNumber" callback name.
		if (_objectKeyPad == null)
		{
			_objectKeyPad = NumberKeyBoardManager.GetObjectKeyboard(gameObject, _uiInputCode, 10, "SetInputNumber", NumberKeyboardType.NKBT_STRINGKEYBOARD, KeyBoardPopUpWindow.KBPUW_NONE);
		}
		else
		{
			NumberKeyBoardManager.SetNumberKeyBoardData(_objectKeyPad, gameObject, _uiInputCode, 10, "SetInputNumber", NumberKeyboardType.NKBT_STRINGKEYBOARD, KeyBoardPopUpWindow.KBPUW_NONE);
		}
	}

	void SetInputNumber(string _inputText)
	{
		_objectKeyPad.SetActive(false);
		_uiInputCode.text = _inputText;
	}
}
