/*
 * Guild board window that positions itself, shows the guild name and mark, asks the server for
 * posts and then hands the loaded data to the grid. Loading may take a second request: an empty
 * first result triggers a BEFORE request, a non-empty one may trigger an AFTER request, and either
 * ends in OnCompleteRequestUpdateGrid. The window also validates and submits new posts, opens
 * player cards, and polls board index info on a timer while active.
 */
using UnityEngine;
using System.Collections;

public class GuildBoardWindow : MonoBehaviour {

	public UILabel _labelName = null;
    public GameObject _objectGird = null;
    public GameObject _objectIcon = null;
    public GameObject _objectTitleSort = null;

    public Vector3[] _openPos = new Vector3[(int)Server.GuildBoardOpenType.GBOT_END];

    public UIInput _inputScript = null;   // 입력 텍스트

    private GuildPostsListData _reviewPostsData = null;
    private GameObject _objectPlayerInfoCardWindow = null;

    void OnEnable()
	{
		// Registers with the back button manager while open; OnDisable drops the post data along
		// with unregistering.
		BackButtonManager.OpenWindow(gameObject);		
	}

	void OnDisable()
	{
        _reviewPostsData = null;
        BackButtonManager.CloseWindow(gameObject);
    }

    public void OnClose()
	{
		gameObject.SetActive(false);
	}

    private void SetReviewWindow(GuildPostsListData _data)
	{
        // Open types past the end of _openPos keep the current position.
        if (_data.GetOpenType() < _openPos.Length)
        {
            // 창 위치 지정하기        
            transform.localPosition = _openPos[(int)_data.GetOpenType()];
        }

		_reviewPostsData = _data;
		// The grid stays hidden until data is handed to it; its row callback does nothing while
		// inactive.
		_objectGird.SetActive(false);

		GuildHomeBasic _myGuild = GuildManager.GetMyGuildHomeInfo();
		if (_myGuild != null)
		{
			GuildMarkBasic _basic = GuildInfoData.GetGuildMarkBasicByIndex(_myGuild.GetMark());
            if (_basic != null)
			{
				_objectIcon.SetActive(true);
				_objectIcon.SendMessage("SetGuildMarkBasic", _basic);
			}

			_labelName.text = _myGuild.GetName();
			_labelName.Update();
			_objectTitleSort.SendMessage("Sort");          // 제목 라벨 정렬 하기
        }
        else
        {
			if (FindObjectManager.instance)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1163), null, MsgBoxType.MSG_SHADOW_OK));

			// Without a guild, the window closes after the message and no request is sent.
			gameObject.SetActive(false);
            return;
        }
        WebServerModule.instance.Request(new GuildBoardSelectRequest(_reviewPostsData, OnCompleteRequest));
        MissionManager.CompleteMission(57, _reviewPostsData.GetMainCode());    // 미션
        SetChatInputBox();
    }

    // comp request
    void OnCompleteRequest()
	{
        // Handles the first load. An empty result resets the saved first post index and requests
        // older posts. If IsRequest accepts the first post's index, newer posts are requested and
        // the method returns early, skipping the polling start. The two other paths reach
        // BoardIndexCheckProcess.
        _reviewPostsData.CompleteRequest();

        if(_reviewPostsData.GetReviewPostsBasicList().Count == 0)
        {
            GuildPostsManager.SaveGuildFistPostIndex(0);    // 첫글이 없음으로 길드 게시판을 처음봄으로 초기화 한다        
			_reviewPostsData.SetReviewPostsTabType(GuildPostsWindowTabType.GPWT_BEFORE);
			WebServerModule.instance.Request(new GuildBoardSelectRequest(_reviewPostsData, OnCompleteRequestUpdateGrid));
        }
		else
		{
			_reviewPostsData.SetReviewPostsTabType(GuildPostsWindowTabType.GPWT_AFTER);

			//  UpdateGrid 호출을 위해 비정상처리
			if (_reviewPostsData.IsRequest(_reviewPostsData.GetReviewPostsBasicList()[0].GetPostsIndex()) == true)
			{
				WebServerModule.instance.Request(new GuildBoardSelectRequest(_reviewPostsData, OnCompleteRequestUpdateGrid));
				return;
			}
			else
			{
				_objectGird.SetActive(true);
				_objectGird.SendMessage("SetReviewPostsListData", _reviewPostsData);
			}
        }
        StartCoroutine("BoardIndexCheckProcess");
    }

	void OnCompleteRequestUpdateGrid()
	{
		// Shows the grid and passes it the data completed by the follow-up request.
		_reviewPostsData.CompleteRequest();
		_objectGird.SetActive(true);
		_objectGird.SendMessage("SetReviewPostsListData", _reviewPostsData);
	}

	/// <summary>
	/// Rejects empty text, text past characterLimit and text flagged by IsStringBlackSpace, each
	/// with a message box. Accepted text is run through CheckChatText, stripped of line breaks and
	/// sent, and the box is reset at once without waiting for the response.
	/// </summary>
	public void OnSubmit()
	{
		//입력칸 공백 체크
		if (_inputScript.value == null || _inputScript.value == string.Empty)
		{
			if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1552)));
			return;
		}

		//글자수 체크
		if (_inputScript.value.Length > _inputScript.characterLimit)
		{
			if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(string.Format("{0} {1}", _inputScript.characterLimit, LocalTextData.GetLocalText(1553))));
			return;
		}

		if (ChatInfoData.IsStringBlackSpace(_inputScript.value))
		{
			if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(ChatInfoData.Data._localTextBlackSpace));
			return;
		}

		_inputScript.value = LocalTextData.CheckChatText(_inputScript.value);
		WebServerModule.instance.Request(new GuildBoardWriteRequest(_reviewPostsData, RepleceValue(_inputScript.value), gameObject, OnCompletePostsWrite));
		SetChatInputBox();
	}

	private string RepleceValue(string _value)
	{
		// Each \r and \n becomes a space, so a \r\n pair turns into two spaces.
		_value = _value.Replace("\r", " ");
		_value = _value.Replace("\n", " ");
		return _value;
	}

	public void OnOK()
	{
		OnSubmit();
	}

    private void SetChatInputBox()
    {
        _inputScript.value = string.Empty;
        _inputScript.defaultText = LocalTextData.GetLocalText(1547); //문구
        _inputScript.characterLimit = ChatInfoData.Data._guildBoardWriteTextMaxCount;
    }

    private void RequestExceptionIndexZero()
    {
        if (FindObjectManager.instance != null)
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2550)));
    }

    private void RequestExceptionPushMyPosts()
    {
        // 내가 작성한 글 입니다
    }

    private void FailPushPostsErrorMsg(int _type)
    {
    }

    private void OnCompletePostsWrite()
    {
        // Index 0 tells the grid to rebuild and move rather than remove a post.
        _objectGird.SendMessage("UpdatePostsList", GameUtil.ParseUInt(0));
    }

    /// <summary>
    /// The card window is looked up once and cached. If it is already open, its modal link is
    /// cleared before it is reused for the new user.
    /// </summary>
    private void OnIDButtonClick(uint _userIndex)
    {
        if (_userIndex == 0)
            return;

        if (_objectPlayerInfoCardWindow == null && FindObjectManager.instance != null)
        {
            _objectPlayerInfoCardWindow = FindObjectManager.instance.GetObject("PlayerInfoCardWindow");
        }

        if (_objectPlayerInfoCardWindow)
        {
            // 켜저있는 창이면 콜백 제거
            if (_objectPlayerInfoCardWindow.activeSelf)
                _objectPlayerInfoCardWindow.SendMessage("ClearModalObject", _objectPlayerInfoCardWindow);

            _objectPlayerInfoCardWindow.SetActive(true);
            _objectPlayerInfoCardWindow.SendMessage("SetPlayerInfoCardWindow", new PlayerInfoCardData(_userIndex, 0));
        }
    }

    //해당 유저 게시물 페이지 인덱스 검사
    private IEnumerator BoardIndexCheckProcess()
    {
        // Loops until the coroutine is stopped, which Unity does when this GameObject is
        // deactivated. Each pass waits _boardIndexInfoRequestTerm seconds, then requests board
        // index info for the player's guild.
        while (true)
        {
            yield return new WaitForSeconds(GuildPostsManager._boardIndexInfoRequestTerm);

            WebServerModule.instance.Request(new BoardIndexInfoRequest((int)RankPageType.RPT_GUILD_BOARD, GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex()));
        }
    }
}
