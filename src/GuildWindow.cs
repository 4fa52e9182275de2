/*
 * Drives the guild window: on enable it hides the main panel, loads the player's guild info, then
 * shows the panel with tabs that fit whether the player is a member. If the guild's member list
 * needs a sync it is fetched first, and masters and sub masters also trigger a
 * GuildRegisterByGuild request before the panel shows. MainWindowShow runs at the end of each
 * path, either directly or as a request callback. Tab buttons are laid out again on every show so
 * hidden ones leave no gap.
 */
using UnityEngine;

public class GuildWindow : MonoBehaviour {
	public GameObject _objectMainWindow;
	public GameObject _objectGuildContain;
	public GameObject _objectGuildPostButton;
	public GameObject[] _objectEventReciveList;
	public Transform[] _transTabButtonList;
	public UILabel _labelMainTapTitle;
	public Vector3 _startPos;
	public float _distance;

	private GuildHomeBasic _homeBasic;

	/// <summary>
	/// Set on quit so OnDisable skips its cleanup during shutdown.
	/// </summary>
	private bool _isApplicationQuit = false;

	/// <summary>
	/// Tab index handed to the main window on show; it is set only through the SelectTabIndex
	/// message.
	/// </summary>
	private int _selectTab;
	
	void OnApplicationQuit()
	{
		_isApplicationQuit = true;
	}

	private void OnMoveScreenIn()
	{
		// Forwards the screen move-in event only to listeners active in the hierarchy.
		for(int i = 0, m = _objectEventReciveList.Length; i < m; ++i)
		{
			if (_objectEventReciveList[i].activeInHierarchy)
			{
				_objectEventReciveList[i].SendMessage("OnMoveScreenIn");
			}
		}
	}	
	
	private void OnMoveScreenOut()
	{
	}

	void OnEnable()
	{
		_objectMainWindow.SetActive(false);
		GetGuildInfo();
	}

	private void OnDisable()
	{
		if(_isApplicationQuit)
		{
			return;
		}
		// Cleanup is also skipped when LoadingManager.IsNotChangeLevel reports true.
		if(LoadingManager.IsNotChangeLevel())
		{
			return;
		}
		_objectMainWindow.SetActive(false);

		if (GuildManager.IsFindGuildByID())
		{
			GuildManager.ClearFindGuildHomeList();
		}
	}

	private void SelectTabIndex(int _tabIndex)
	{
		_selectTab = _tabIndex;
	}

	private void GetGuildInfo()
    {
        _homeBasic = null;

        if (GuildManager.IsGuild())
        {
	        _homeBasic = GuildManager.GetMyGuildHomeInfo();
	        if (_homeBasic != null)
	        {
                if(_homeBasic.IsSyncUserList())
                {
                    WebServerModule.instance.Request(new GuildMemberListRequest(_homeBasic.GetGuildIndex(), OnCompleteMemberInfo));
                }
                else
                {
                    OnCompleteMemberInfo();
                }
				// Returns so the not-joined title below is not applied; the member callback picks
				// the title and shows the window.
				return;
	        }
            else
            {
                //가입중인 길드의 정보가 없다. 
                GuildManager.InitGuild();
            }
		}
		//가입이 안되어있음..
		_labelMainTapTitle.text = LocalTextData.GetLocalText(1108);
        MainWindowShow();
    }
    
	//길드 창 나가기 버튼
	public void OnClose()
	{
		//길드 마스터면 
		if (GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType() == GuildMemberPosition.GMP_MASTER)
		{
			// A master with unsaved guild info changes cannot close the window; the lobby view, if
			// shown, is told to handle it instead.
			if(GuildManager.IsChangeGuildInfo())
			{
				if(_objectGuildContain.activeInHierarchy)//로비 화면에있을때
				{
					_objectGuildContain.SendMessage("ChangeGuildInfoException");
				}
				return;
			}
		}

		gameObject.SetActive(false);
	}
	
	private void OnCompleteMemberInfo()
	{
		if (_homeBasic != null)
		{
			GuildMemberBasic _memberbasic = _homeBasic.GetMemberByIndex(UserDataManager.UserData.GetUserIndex());
			if (_memberbasic != null)
			{
				_labelMainTapTitle.text = LocalTextData.GetLocalText(1110);//우리길드
				
				if(_memberbasic.GetMemberType() == GuildMemberPosition.GMP_MASTER ||
				   _memberbasic.GetMemberType() == GuildMemberPosition.GMP_SUB_MASTER)
				{
					WebServerModule.instance.Request(new GuildRegisterByGuild(_memberbasic.GetGuildIndex(), MainWindowShow));
				}
				else
				{
					MainWindowShow();
				}
				return;
			}
		}
		_labelMainTapTitle.text = LocalTextData.GetLocalText(1108);//길드가입 신청하기
		MainWindowShow();
	}

     private void MainWindowShow()
     {
          _objectGuildPostButton.SetActive(GuildManager.IsGuild());
          TabButtonSort();
          // If the panel is already open it is turned off and all guild sub modals are closed
          // before it is reactivated below.
          if(_objectMainWindow.activeInHierarchy)
          {
               _objectMainWindow.SetActive(false);
               gameObject.SendMessage("AllCloseGuildSubModal");
          }
          _objectMainWindow.SetActive(true);
          _objectMainWindow.SendMessage("SelectTabIndex", _selectTab);
     }

	private void TabButtonSort()
	{
		//가입한 길드가 없으면 가입한 길드 버튼 비활성화
		bool _isMyGuild = false;
		GuildMemberBasic _memberBasic;
		if(_homeBasic != null)
		{
			_memberBasic = _homeBasic.GetMemberByIndex(UserDataManager.UserData.GetUserIndex());
			// Waiting applicants count as not joined, so they keep the find and invitation tabs.
			if(_memberBasic != null && _memberBasic.GetMemberType() != GuildMemberPosition.GMP_WAITING)
			{
				_isMyGuild = true;
			}
		}
		
		//가입한 길드
		_transTabButtonList[(int)GuildWindowMainMenuIndex.GWMMI_SYSTEM_GUILD_BUTTON].gameObject.SetActive(_isMyGuild);
		//가입 진행중인 길드
		_transTabButtonList[(int)GuildWindowMainMenuIndex.GWMMI_FIND_BUTTON].gameObject.SetActive(!_isMyGuild);
		_transTabButtonList[(int)GuildWindowMainMenuIndex.GWMMI_INVITATION_BUTTON].gameObject.SetActive(!_isMyGuild);

		int _count = 0;
		// Packs the active buttons left to right: with _startPos.x 0, _distance 100 and only
		// buttons 0 and 2 active, they land at x 0 and 100.
		for (int i = 0, m = _transTabButtonList.Length; i < m; ++i)
		{
			if (_transTabButtonList[i] == null) { continue; }
			
			if(!_transTabButtonList[i].gameObject.activeSelf) { continue; }

			float _x = _startPos.x + (_count++ * _distance);
			_transTabButtonList[i].localPosition = new Vector3(_x, _startPos.y,_startPos.z);
		}
	}
}
