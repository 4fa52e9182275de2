/*
 * Switches a guild screen between a new-guild view and a my-guild view, and relays messages from
 * child panels onward. The my-guild view is chosen only when the local user is a guild member
 * whose position is not GMP_WAITING. SelectWindow first hides both views and then shows one of
 * them. OnDisable hides both, except while the application is quitting or while
 * LoadingManager.IsNotChangeLevel reports true. Message-box answers and the other calls are
 * forwarded by SendMessage to the my-guild object or to the guild window.
 */
using UnityEngine;

public class GuildContain : MonoBehaviour
{
	public GameObject _objectNewGuild;
	public GameObject _objectMyGuild;
	public GameObject _objectGuildWindow;
	
	public Transform[] _transTabButtonList;
	
	public Vector3 _startPos;
	public float _distance;

	/// <summary>
	/// Set in OnApplicationQuit so that OnDisable leaves the child objects alone during shutdown.
	/// </summary>
	private bool _isApplicationQuit = false;
	void OnApplicationQuit() { _isApplicationQuit = true; }	
	
	void SelectWindow()
	{
		UnSelectWindow();
		CheckSelectProcess();
	}
	
	void OnDisable()
	{
		if (_isApplicationQuit == true)
			return;
		if (LoadingManager.IsNotChangeLevel() == true)
			return;
		UnSelectWindow();
	}
	
	void UnSelectWindow()
	{
		_objectNewGuild.SetActive(false);
		_objectMyGuild.SetActive(false);
	}

	// 길드에 가입되어 있는 상황일 경우 	
	void CheckSelectProcess()
	{
		if (GuildManager.IsGuild() == true)
		{
			GuildHomeBasic homeBasic = GuildManager.GetMyGuildHomeInfo();
			GuildMemberBasic memberBasic = homeBasic.GetMemberByIndex(UserDataManager.UserData.GetUserIndex());
			// A null member record, or one still in the GMP_WAITING position, falls through to the
			// new-guild view, so a pending applicant sees the join screen.
			if (memberBasic != null && memberBasic.GetMemberType() != GuildMemberPosition.GMP_WAITING)
			{
				_objectNewGuild.SetActive(false);
				_objectMyGuild.SetActive(true);
				return;
			}
		}
		
		// 가입되어있지 않다면, 
		_objectMyGuild.SetActive(false);
		_objectNewGuild.SetActive(true);
	}

	void ChangeGuildInfoException()
	{
		if (FindObjectManager.instance != null)
		{
			// The message box is given this gameObject as its receiver; OnMsgOk and OnMsgX relay a
			// save or a cancel to the my-guild object.
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(eTextCode.eText_MsgBox_ChangeExceptionGuildInfo),gameObject,MsgBoxType.MSG_YESNO,0f,2186,1693));
		}
	}
	void OnMsgOk()
	{
		_objectMyGuild.SendMessage("OnClickSaveInfo");
	}
	void OnMsgX()
	{
		_objectMyGuild.SendMessage("OnClickCancelInfo");
	}	
	
	void ShowPlayerInfoCard(uint _index)
	{
		_objectGuildWindow.SendMessage("ShowPlayerInfoCard",_index);
	}
	
	void TodayRewardReciveCheck()
	{
		_objectMyGuild.SendMessage("TodayRewardReciveCheck");
	}

	void OpenDismission(GuildMemberBasic _data)
	{
		_objectMyGuild.SendMessage("OpenDismission",_data);
	}	
}
