/*
 * Fills a player profile card, either for the local player or for another user, from a
 * GamePlayerInfoCardBasic and handles its buttons. SetOtherPlayerInfoCard stores the card and
 * switches the owner-only and other-only widgets. It then passes each section (level, duel,
 * new-star duel, guild, thanks points, access time) to child objects through SendMessage and ends
 * with a Sort on the list object, so the layout runs after sections have hidden themselves. Most
 * button clicks are forwarded by name to the object set through SetEventTrigger, while chat
 * blocking, party invite and guild invite are handled here. A guild invite takes two steps: the
 * click records _msgType and opens a yes/no box aimed at this object, and OnMsgOk later acts on
 * that recorded type.
 */
using UnityEngine;
using System;

public class GamePlayerInfoCardViewer : MonoBehaviour
{
	//====================================================================================
	//					Fields
	//====================================================================================
	public Transform _transformIcon;
	public GameObject _objectButton;
	public UILabel _labelplayerID;
	public UILabel _labelplayerFrameName;
	public GameObject _objectInfoLevel;
	public GameObject _objectDuel;
	public GameObject _objectNewStarDuel;
	public GameObject _objectCost;
	public GameObject _objectInfoGuild;
	public GameObject _objectThankyouPoint;
	public GameObject _objectAccessTime;
	public GameObject _objectInfoListSort;
	public GameObject _otherUserLeaderFrameShowButton;
	public GameObject _objectThanksPointButton;
	public UILabel _labelGiveThanksPoint;
	public UILabel _labelFriendButton;
	public GameObject _objectDeckButton;
	public GameObject _objectChatBanText;
	public Color _playerFrameNotColor;
	public Color _playerFrameNameColor;
	/// <summary>
	/// Remembers which confirm dialog this card opened, so OnMsgOk knows what a yes answer means;
	/// OnEnable and OnMsgX set it back to none.
	/// </summary>
	GamePlayerInfoCardViewerMsgType _msgType;
	GameObject _objectCharIcon;
	/// <summary>
	/// Target for forwarded button clicks; until SetEventTrigger sets it, every forwarding handler
	/// does nothing.
	/// </summary>
	GameObject _objectEventTrriger;
	/// <summary>
	/// The card last passed to SetOtherPlayerInfoCard; the chat block, invite and refresh handlers
	/// all read from it, and it is null if that call received null.
	/// </summary>
	GamePlayerInfoCardBasic _infoCardBasic;

	/// <summary>
	/// Thresholds in seconds for SetAccessTimeInfo: 86400, 3600 and 60.
	/// </summary>
	private readonly int ONE_DAYS_SECONDS = 60*60*24;
	private readonly int ONE_HOUR_SECONDS = 60*60;
	private readonly int ONE_MIN_SECONDS  = 60;



	//====================================================================================
	//					Methods
	//====================================================================================
	private void Awake()
	{
		// Builds the leader icon once per viewer under _transformIcon and resets its local
		// transform so it sits at the anchor's origin at unit scale; it stays hidden until a card
		// with valid leader data is shown.
		_objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon")) as GameObject;
		Transform trans = _objectCharIcon.transform;
		trans.parent = _transformIcon;
		trans.localPosition = Vector3.zero;
		trans.localScale = Vector3.one;
		trans.localRotation = Quaternion.identity;
		_objectCharIcon.SetActive(false);
	}

	/// <summary>
	/// Private, so it is reached by name, such as through SendMessage; it sets the object the
	/// OnClick handlers forward to.
	/// </summary>
	private void SetEventTrigger(GameObject _object)
	{ _objectEventTrriger = _object; }

	/// <summary>
	/// Each time the card is shown, this clears any pending dialog type and brings back the deck
	/// button that OnClickPlayerDeck hides.
	/// </summary>
	private void OnEnable()
	{
		_msgType = GamePlayerInfoCardViewerMsgType.GPICVMT_NONE;
		_objectDeckButton.SetActive(true);
	}

	private void SetOtherPlayerInfoCard(GamePlayerInfoCardBasic _gamePlayerInfoBasic)
	{
		_infoCardBasic = _gamePlayerInfoBasic;
		// NOTE : 레벨달성 보상을 받은 유저의 impossible object
		//        레벨업 대화창 나오고 서버에 업데이트 요청을 넣었는데, 유저 정보가 갱신되기도 전에 창이 생성되어
		//        이런 이슈가 발생하는 듯 합니다. 테스트는 어려우므로 이렇게 null 체크 추가.
		if(_infoCardBasic == null) return;
		// Leader data is read before the owner branch because both the frame-button check and the
		// icon depend on it.
		SimpleBattleData _leaderChar = _gamePlayerInfoBasic.GetLeaderCharData();

		// Both extra buttons start hidden on every refresh; only the other-user branch and
		// SetThankyouPointInfo turn them back on.
		_otherUserLeaderFrameShowButton.SetActive(false);
		_objectThanksPointButton.SetActive(false);
		if (_gamePlayerInfoBasic.IsOwner())
		{
			_objectButton.SetActive(false);
			SetOwnerCostInfo();
		}
		else
		{
			_objectCost.SetActive(false);
			_objectButton.SetActive(true);

			// The frame button appears only when the leader has a nonzero _magicValue1 and
			// AppMonitor reports current level 6; both conditions must hold.
			if (_leaderChar._magicValue1 != 0 && AppMonitor.instance.GetCurrentLevel() == 6)
			{
				_otherUserLeaderFrameShowButton.SetActive(true);
			}

			// The button label depends on whether the viewed user is already a friend and comes
			// from one of two local text entries.
			if (FriendManager.IsFriend(_gamePlayerInfoBasic.GetUserIndex()) == true)
				_labelFriendButton.text = LocalTextData.GetLocalText(1536);
			else
				_labelFriendButton.text = LocalTextData.GetLocalText(1291);

			// Runs only for other users, and only after _infoCardBasic is stored, because it reads
			// the user index from that field.
			SetChatBlockInfo();
		}

		// 캐릭터 아이콘
		CharBasic _charBasic = _leaderChar.GetCharBasic();
		// If the leader code has no CharBasic, the icon is hidden and the code is logged, but the
		// rest of the card still fills in.
		if (_charBasic != null)
		{
			_objectCharIcon.SetActive(true);
			_objectCharIcon.SendMessage("OnColliderEnabled", false);
			// The icon path comes from the design entry for the leader's costume code, so two
			// players with the same character can show different art.
			_objectCharIcon.SendMessage("SetCharPath", _charBasic.GetCharDesignBasic(_leaderChar._costumeCode)._uiIconImageName);
			_objectCharIcon.SendMessage("SetCharType", _charBasic._type);
			_objectCharIcon.SendMessage("SetStar", _charBasic);
			// _magicValue1 serves as the frame code here and as the resource code for the frame
			// name below.
			_objectCharIcon.SendMessage("SetFrame", _leaderChar._magicValue1);
			_objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_leaderChar._level, _charBasic._growthInfo._maxLevel));
		}
		else
		{
			_objectCharIcon.SetActive(false);
			GameUtil.Log("_charBasic is null : Code : " + _gamePlayerInfoBasic.GetLeaderCharData()._code);
		}

		// ID
		_labelplayerID.text = _gamePlayerInfoBasic.GetPlayerName();

		// 프레임
		ResourcesBasic _resBasic = ResourcesData.GetResourcesBasicByCode(_gamePlayerInfoBasic.GetLeaderCharData()._magicValue1);
		// A frame code with no resources entry shows a fallback text in _playerFrameNotColor
		// instead of a frame name.
		if (_resBasic != null)
		{
			_labelplayerFrameName.text = _resBasic._nameNoneBB;
			_labelplayerFrameName.color = _playerFrameNameColor;
		}
		else
		{
			_labelplayerFrameName.text = LocalTextData.GetLocalText(1760);
			_labelplayerFrameName.color = _playerFrameNotColor;
		}

		// 레벨
		SetLevelInfo(_gamePlayerInfoBasic);

		// 듀얼(전투랭킹)
		SetDuelInfo(_gamePlayerInfoBasic);
		// The duel and new-star duel sections each decide their own visibility, so either can hide
		// itself before the final Sort.
		SetNewStarDuelInfo(_gamePlayerInfoBasic);

		// 길드
		SetGuildInfo(_gamePlayerInfoBasic);

		// 감사포인트
		SetThankyouPointInfo(_gamePlayerInfoBasic);

		// 최근 접속시간
		SetAccessTimeInfo(_gamePlayerInfoBasic);

		// 정렬
		_objectInfoListSort.SendMessage("Sort");
	}

	// 레벨
	private void SetLevelInfo(GamePlayerInfoCardBasic _gamePlayerInfoBasic)
	{
		_objectInfoLevel.SetActive(true);

		// Level is set for every player; only the experience bar differs between the owner and
		// others.
		_objectInfoLevel.SendMessage("SetLevel", _gamePlayerInfoBasic.GetPlayerLevel());

		// 레벨 게이지
		if (_gamePlayerInfoBasic.IsOwner())
		{
			// The owner's figures come from UserDataManager, not from the card. Below max level,
			// progress is current exp divided by that level's max exp, truncated to a whole
			// percent: 250 of 1000 gives 0.25, sent as 25. At max level the bar is sent as full,
			// 100.
			if (UserDataManager.UserData.GetLevel() < (long)UserLevelupInfoData.GetUserMaxLevel())
			{
				uint nMaxExp = UserLevelupInfoData.GetLevelMaxExp(UserDataManager.UserData.GetLevel());
				uint nUserExp = UserDataManager.UserData.GetExp();
				float per = ((float)nUserExp / (float)nMaxExp);
				_objectInfoLevel.SendMessage("SetExp", (int)(per * 100));
			}
			else
			{
				_objectInfoLevel.SendMessage("SetExp", 100);
			}
		}
		else
		{
			// The experience bar is switched off for other users.
			_objectInfoLevel.SendMessage("DisableExp");
		}

		_objectInfoLevel.SendMessage("Sort");
	}

	// 듀얼(전투랭킹)
	private void SetDuelInfo(GamePlayerInfoCardBasic _gamePlayerInfoBasic)
	{
		DuelBattleTierBasic _tierBasic = null;

		// The owner's tier comes from DuelModeManager's current state; another user's tier is
		// looked up from the rank and rating stored on the card.
		if (_gamePlayerInfoBasic.IsOwner())
		{
			_tierBasic = DuelModeManager.GetCurrentDuelTierBasic();
		}
		else
		{
			_tierBasic = DuelModeData.GetTierBasic(_gamePlayerInfoBasic.GetPlayerDuelRank(), _gamePlayerInfoBasic.GetPlayerDuelRating());
		}

		// If no tier is found, the duel row is hidden entirely.
		if (_tierBasic != null)
		{
			_objectDuel.SetActive(true);
			_objectDuel.SendMessage("SetInfo", _tierBasic);
		}
		else
		{
			_objectDuel.SetActive(false);
		}
	}

	// 뉴스타듀얼(뉴스타전투랭킹)
	private void SetNewStarDuelInfo(GamePlayerInfoCardBasic _gamePlayerInfoBasic)
	{
		NewStarDuelBattleModeData _modeData = NewStarDuelData.GetData();

		NewStarDuelTierBasic _tierBasic = null;

		if (_gamePlayerInfoBasic.IsOwner())
		{
			_tierBasic = NewStarDuelManager.GetCurrentDuelTierBasic();
		}
		else
		{
			_tierBasic = NewStarDuelData.GetTierBasic(_gamePlayerInfoBasic.GetPlayerNewStarDuelRank(), _gamePlayerInfoBasic.GetPlayerNewStarDuelRating());
		}

		// The row also needs the mode switched on: a zero _openNewStarDuelMode hides it even when
		// a tier exists.
		if (_tierBasic != null && _modeData._openNewStarDuelMode != 0)
		{
			_objectNewStarDuel.SetActive(true);
			_objectNewStarDuel.SendMessage("SetInfo", _tierBasic);
		}
		else
		{
			_objectNewStarDuel.SetActive(false);
		}
	}
	
	// 오너라면 코스트
	private void SetOwnerCostInfo()
	{
		_objectCost.SetActive(true);
		// Shows the owner's max deck cost as text; only the owner branch calls this, so it takes
		// no card.
		_objectCost.SendMessage("SetText", UserDataManager.UserData.GetMaxDeckCost().ToString());
		_objectCost.SendMessage("Sort");
	}

	// 길드
	private void SetGuildInfo(GamePlayerInfoCardBasic _gamePlayerInfoBasic)
	{
		_objectInfoGuild.SetActive(true);

		// Button state sent to the guild row: 0 by default; 2 when the viewed player has no guild
		// and the local user is master or sub-master; 1 when the viewed player belongs to a
		// different guild from the local user's. The receiver decides what each value shows.
		int nButtonState = 0;
		if (string.IsNullOrEmpty(_gamePlayerInfoBasic.GetPlayerGuildName()) == true)
		{
			_objectInfoGuild.SendMessage("SetNull");

			if (GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType() == GuildMemberPosition.GMP_MASTER ||
				GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType() == GuildMemberPosition.GMP_SUB_MASTER)
				nButtonState = 2;
		}
		else
		{
			_objectInfoGuild.SendMessage("SetGuildName", _gamePlayerInfoBasic.GetPlayerGuildName());

			if (_gamePlayerInfoBasic.GetPlayerGuildIndex() != GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex())
				nButtonState = 1;
		}

		_objectInfoGuild.SendMessage("SetButton", nButtonState);
		_objectInfoGuild.SendMessage("Sort");
	}

	// 감사포인트
	private void SetThankyouPointInfo(GamePlayerInfoCardBasic _gamePlayerInfoBasic)
	{
		_objectThankyouPoint.SetActive(true);
		// The point count is shown for every player. The give-points button appears only for
		// others, with '@' in its text replaced by today's give amount from DailyData.
		_objectThankyouPoint.SendMessage("SetText", _gamePlayerInfoBasic.GetPlayerThanksPoint().ToString());

		if(_gamePlayerInfoBasic.IsOwner() == false)
		{
			_objectThanksPointButton.SetActive(true);
			string text = LocalTextData.GetLocalText(1649);
			text = text.Replace("@",UserDataManager.DailyData.GetThanksGivePoint().ToString());
			_labelGiveThanksPoint.text = text;
		}
	}

	// 최근 접속시간
	private void SetAccessTimeInfo(GamePlayerInfoCardBasic _gamePlayerInfoBasic)
	{
		// The owner never sees their own last access time.
		if (_gamePlayerInfoBasic.IsOwner())
		{
			_objectAccessTime.SetActive(false);
			return;
		}

		// Negative values are clamped to 0, and 0 hides the row, so a negative time shows nothing.
		int nAccessSec = Mathf.Max(0, _gamePlayerInfoBasic.GetAccessSeconds());

		if (nAccessSec != 0)
		{
			_objectAccessTime.SetActive(true);

			// Example: 90000 seconds is more than a day and shows timeSpan.Days, which is 1; 3700
			// seconds shows 1 hour 1 minute; 30 seconds shows the just-now text.
			System.TimeSpan timeSpan = new System.TimeSpan(0, 0, nAccessSec);
			string strText = string.Empty;
			if (nAccessSec > ONE_DAYS_SECONDS)
			{
				// {0}일 전
				strText = string.Format("{0}{1}", timeSpan.Days, LocalTextData.GetLocalText(2012));
			}
			else if (nAccessSec > ONE_HOUR_SECONDS)
			{
				// {0}시간 {1}분 전
				strText = string.Format("{0}{1} {2}{3}", timeSpan.Hours, LocalTextData.GetLocalText(10), timeSpan.Minutes, LocalTextData.GetLocalText(2010));
			}
			else if (nAccessSec > ONE_MIN_SECONDS)
			{
				// {0}분 전
				strText = string.Format("{0}{1}", timeSpan.Minutes, LocalTextData.GetLocalText(2010));
			}
			else
			{
				// 방금
				strText = LocalTextData.GetLocalText(2485);
			}

			_objectAccessTime.SendMessage("SetText", strText);
			_objectAccessTime.SendMessage("Sort");
		}
		else
		{
			_objectAccessTime.SetActive(false);
		}
	}

	// 채팅 차단 정보 셋팅
	void SetChatBlockInfo()
	{
		// The label follows the block state ChannelManager holds for this user.
		bool bBlock = ChannelManager.instance.IsChatBlockUser(_infoCardBasic.GetUserIndex());
		_objectChatBanText.SendMessage("SetText", LocalTextData.GetLocalText(bBlock == false ? 1990 : 1991));

		// 사용자가 변경되었는지 체크하여 창 갱신
		if(bBlock && ChannelManager.instance.CheckChangeUserName(_infoCardBasic.GetUserIndex(), _infoCardBasic.GetPlayerName()) && FindObjectManager.instance)
		{
			// The chat window's block list is refreshed only for a blocked user whose name
			// ChannelManager reports as changed, and only when FindObjectManager exists.
			ChangeBlockUserList();
		}
	}

	// 기능 - 친구추가
	public void OnClickAddFriend()
	{
		// Forwards the click by name; does nothing if no trigger object is set.
		if (_objectEventTrriger != null)
		{
			_objectEventTrriger.SendMessage("OnClickAddFriend");
		}
	}

	// 기능 - 유저 덱보기
	public void OnClickPlayerDeck()
	{
		if (_objectEventTrriger != null)
		{
			// Hides the deck button before forwarding; it stays hidden until OnEnable or
			// DeckButtonSetActive shows it again.
			_objectDeckButton.SetActive(false);
			_objectEventTrriger.SendMessage("OnClickPlayerDeck");
		}
	}

	/// <summary>
	/// Private and reached by name, so another object can show or hide the deck button.
	/// </summary>
	void DeckButtonSetActive(bool _isActive)
	{
		_objectDeckButton.SetActive(_isActive);
	}

	public void OnClickOtherUserLeaderFrameShow()
	{
		if (_objectEventTrriger != null)
		{
			_objectEventTrriger.SendMessage("OnClickOtherUserLeaderFrameShow");
		}
	}

	public void OnClickGiftThankYouPoint()
	{
		if (_objectEventTrriger != null)
		{
			_objectEventTrriger.SendMessage("OnClickGiftThankYouPoint");
		}
	}

	public void OnClickChatBlock()
	{
		// Does nothing without a card or on the owner's own card.
		if(_infoCardBasic == null)
			return;

		if(_infoCardBasic.IsOwner())
			return;

		bool bCurState = ChannelManager.instance.IsChatBlockUser(_infoCardBasic.GetUserIndex());
		// The block-limit check applies only when adding a block; removing one always goes
		// through.
		if(bCurState == false && ChannelManager.instance.IsChatBlockUserMax())
		{
			if (FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox( new MessageBoxData(LocalTextData.GetLocalText(1993), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1") );
			}
		}
		else
		{
			// SetChatBlock is called the same way for both block and unblock. The label and
			// message that follow are picked from the state before the call, inverted. Example:
			// bCurState false gives label text 1991, the text SetChatBlockInfo uses for a blocked
			// user, and message 1992 with '@' replaced by the player name.
			ChannelManager.instance.SetChatBlock(_infoCardBasic.GetUserIndex(), _infoCardBasic.GetPlayerName());

			_objectChatBanText.SendMessage("SetText", LocalTextData.GetLocalText(bCurState ? 1990 : 1991));

			if (FindObjectManager.instance)
			{
				string strText = LocalTextData.GetLocalText(bCurState == false ? 1992 : 1989);
				FindObjectManager.instance.SetMessageBox( new MessageBoxData(strText.Replace("@", _infoCardBasic.GetPlayerName()), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1") );
			}

			// 채팅 창 차단 목록 갱신
			ChangeBlockUserList();
		}
	}

	void ChangeBlockUserList()
	{
		// Refreshes the block list only when an object named 'ChannelWindow - Modal' is found and
		// is active in the hierarchy.
		GameObject _channelWindow = FindObjectManager.instance.GetObject("ChannelWindow - Modal");
		if(_channelWindow != null && _channelWindow.activeInHierarchy)
			_channelWindow.SendMessage("ChangeBlockUserList");
	}

    public void OnClickPartyInvite()
    {
        // Does nothing while the party raid mode is closed.
        if (PartyRaidData.IsModeOpen() == false)
            return;

        if(FindObjectManager.instance)
        {
            FindObjectManager.instance.SetPartyInviteWindow(_infoCardBasic.GetUserIndex());
        }
    }

	public void OnClickGuildInfo()
	{
		if (_objectEventTrriger != null)
		{
			// Sends the viewed player's guild index along with the forwarded click.
			_objectEventTrriger.SendMessage("OnClickGuildInfo", _infoCardBasic.GetPlayerGuildIndex());
		}
	}

	public void OnClickGuildInvite()
	{
		if(FindObjectManager.instance)
		{
			// The dialog type is recorded before the yes/no box opens with this gameObject as its
			// target, so OnMsgOk can tell that a yes means a guild invite. Without
			// FindObjectManager, nothing is recorded.
			_msgType = GamePlayerInfoCardViewerMsgType.GPICVMT_INVITE;
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2913).Replace("@", _infoCardBasic.GetPlayerName()), gameObject, MsgBoxType.MSG_YESNO, 0f, 2179, 1693));
		}
	}

	void OnMsgOk()
	{
		switch (_msgType)
		{
		case GamePlayerInfoCardViewerMsgType.GPICVMT_NONE:
			break;

		case GamePlayerInfoCardViewerMsgType.GPICVMT_INVITE:
			{
				// 길드 가입 인원 체크
				GuildHomeBasic _guildHomeBasic = GuildManager.GetMyGuildHomeInfo();
				// Without guild home info, the invite is dropped with no message.
				if (_guildHomeBasic != null)
				{
					// These checks run in order, and each shows its own message and stops: the
					// guild is at or over the member cap for its level, this user already has a
					// pending invite, or the user already belongs to a guild (nonzero guild
					// index).
					if (_guildHomeBasic.GetMemberBasicList().Count >= GuildInfoData.GetGuildMaxMemberCountByLevel(_guildHomeBasic.GetLevel()))
					{
						if (FindObjectManager.instance != null)
							FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2917).Replace("@", _guildHomeBasic.GetName()), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
						return;
					}
					else if (GuildManager.IsAlreadyInvitation(_infoCardBasic.GetUserIndex()) == true)
					{
						if (FindObjectManager.instance != null)
							FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2915), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
						return;
					}
					else if (_infoCardBasic.GetPlayerGuildIndex() != 0)
					{
						if (FindObjectManager.instance != null)
							FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2916), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
						return;
					}

					// Only a master or sub-master sends the request, passing this gameObject along
					// with the card and guild index.
					if (GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType() == GuildMemberPosition.GMP_MASTER ||
						GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType() == GuildMemberPosition.GMP_SUB_MASTER)
					{
						WebServerModule.instance.Request(new GuildInvitationByUser(_infoCardBasic, GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex(), gameObject, null));
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// A no answer clears the pending dialog type.
	/// </summary>
	void OnMsgX()
	{
		_msgType = GamePlayerInfoCardViewerMsgType.GPICVMT_NONE;
	}

	/// <summary>
	/// Shows the invite success text with '@' replaced by the viewed player's name.
	/// </summary>
	void OnCompleteInvite()
	{
		if (FindObjectManager.instance)
		{
			FindObjectManager.instance.SetMessageBox(new MessageBoxData( LocalTextData.GetLocalText(2914).Replace("@", _infoCardBasic.GetPlayerName()), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1") );
		}
	}

	/// <summary>
	/// Asks the server for fresh data on the viewed user; skipped when no card is set.
	/// </summary>
	void NeedUpdateGamePlayerInfoCardBasic()
	{
		if(_infoCardBasic != null)
		{
			WebServerModule.instance.Request(new OtherUserDataRequest(_infoCardBasic.GetUserIndex(), OnCompleteOtherUserDataRequest));
		}
	}

	void OnCompleteOtherUserDataRequest()
	{
		// Redraws from the same _infoCardBasic reference, so the card shows whatever the request
		// wrote into that object.
		SetOtherPlayerInfoCard(_infoCardBasic);
	}
}
