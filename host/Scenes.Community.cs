// The lobby's mail and item inventory, friends and chat channel windows, and the buttons that open them; the player
// card's user info parts.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		static partial void BuildLobbyCommunity()
		{
			GameObject _uiRoot = s_modals.transform.parent.gameObject;

			// Mail window: tabs mail (0), item inventory (1), notices (2), as LobbyButtonArchive picks them.
			GameObject _mailWindow = Child(s_modals, "MailWindow - Modal", false);
			// Its close tap (OnClose) is the modal window's.
			Add<ModalWindow>(_mailWindow);
			GameObject _mail = Child(_mailWindow, "MailContain", false);
			GameObject _archive = Child(_mailWindow, "ArchiveContain", false);
			GameObject _notice = Child(_mailWindow, "NoticeContain", false);
			MailContain _mailContain = Fill(Add<MailContain>(_mail));
			_mailContain._objectMessageBox = FindMessageBox();
			// The box window (found by name too: a select box's item shows in it).
			_mailContain._objectRandomBoxUseWindow = Found(RandomBoxUseWindowObject(_mailWindow));
			MailInventory _mailInventory = Add<MailInventory>(Child(_mail, "MailInventory", false));
			Add<UIWrapContent>(_mailInventory.gameObject);
			_mailInventory._ownerWindow = _mail;
			_mailInventory._objectPanel = ScrollPanel(_mail);
			_mailInventory._objectEmpty = Child(_mail, "Empty", false);
			Fill(_mailInventory);
			_mailContain._objectInventory = _mailInventory.gameObject;
			AllReciveResult _allResult = AddChild<AllReciveResult>(_mailWindow, "AllReciveResult - Modal", false);
			// Its OK sends itself OnClose, which the modal window answers.
			Add<ModalWindow>(_allResult.gameObject);
			AllReciveResultGrid _allGrid = AddChild<AllReciveResultGrid>(_allResult.gameObject, "Grid", true);
			Add<UIWrapContent>(_allGrid.gameObject);
			_allGrid._objectPanel = ScrollPanel(_allResult.gameObject);
			_allResult._objectGrid = _allGrid.gameObject;
			_mailContain._objectAllReciveResultModal = _allResult.gameObject;
			ArchiveContain _archiveContain = Add<ArchiveContain>(_archive);
			_archiveContain._objectMsgBox = _mailContain._objectMessageBox;
			_archiveContain._objectRandomBoxUseWindow = _mailContain._objectRandomBoxUseWindow;
			ArchiveInventory _archiveInventory = Add<ArchiveInventory>(Child(_archive, "ArchiveInventory", false));
			Add<UIWrapContent>(_archiveInventory.gameObject);
			_archiveInventory._ownerWindow = _archive;
			_archiveInventory._objectPanel = ScrollPanel(_archive);
			_archiveInventory._objectEmpty = Child(_archive, "Empty", false);
			_archiveContain._objectInventory = Fill(_archiveInventory).gameObject;
			// The nickname change item's window: typing reports through OnChange; OK sends the name, its close is the modal window's.
			ChangeNickName _nickName = Add<ChangeNickName>(Child(_mailWindow, "ChangeNickName - Modal", false));
			Add<ModalWindow>(_nickName.gameObject);
			_nickName._objectArchivesContain = _archive;
			Fill(_nickName)._inputScript.label = Add<UILabel>(Child(_nickName._inputScript.gameObject, "Label", true));
			_nickName._inputScript.onChange.Add(new EventDelegate(_nickName, "OnChange"));
			_archiveContain._objectChangeNickName = _nickName.gameObject;
			// The select item box's window: its grid of the box's items (rows of five cells), a cell's receive sends the window the pick.
			ReciveTargetItemWindow _target = Add<ReciveTargetItemWindow>(Child(_mailWindow, "ReciveTargetItemWindow - Modal", false));
			Add<ModalWindow>(_target.gameObject);
			_target._objectArchivesContain = _archive;
			ReciveTargetItemGrid _targetGrid = Add<ReciveTargetItemGrid>(Child(_target.gameObject, "Grid", false));
			Add<UIWrapContent>(_targetGrid.gameObject);
			_targetGrid._ownerWindow = _target.gameObject;
			_targetGrid._objectPanel = ScrollPanel(_target.gameObject, "Panel", UIScrollView.Movement.Vertical);
			_target._objectGrid = Fill(_targetGrid).gameObject;
			_archiveContain._objectReciveTargetItemWindow = Fill(_target).gameObject;
			Fill(_archiveContain);
			NoticeContain _noticeContain = Add<NoticeContain>(_notice);
			NoticeGridItemList _noticeList = Add<NoticeGridItemList>(Child(_notice, "NoticeGridItemList", false));
			Add<UIWrapContent>(_noticeList.gameObject);
			_noticeList._ownerWindow = _notice;
			_noticeList._isStartSelect = true;
			_noticeList._objectPanel = ScrollPanel(_notice);
			_noticeList._objectEmpty = Child(_notice, "Empty", false);
			_noticeContain._objectItemList = Fill(_noticeList).gameObject;
			_noticeContain._objectPanel = _noticeList._objectPanel;
			Fill(_noticeContain);
			AddTabWindow(_mailWindow, _mail, _archive, _notice);
			Slot(UIMoveTargetWindowsType.UTWT_MAILWINDOW, _mailWindow);
			AddChild<LobbyButtonArchive>(_uiRoot, "MailButton", true)._objectTabWindow = _mailWindow;

			// Friends: my friends (0), search (1), requests received, requests sent.
			GameObject _friendWindow = Child(s_modals, "FriendWindow - Modal", false);
			GameObject _friendTabs = Child(_friendWindow, "TabWindow", true);
			GameObject[] _friendContains =
			{
				FriendContain<MyFriendListContain>(_friendTabs, "MyFriendListContain"),
				FriendContain<FindFriendContain>(_friendTabs, "FindFriendContain"),
				FriendContain<AcceptFriendContain>(_friendTabs, "AcceptFriendContain"),
				FriendContain<RequestFriendContain>(_friendTabs, "RequestFriendContain"),
			};
			AddTabWindow(_friendTabs, _friendContains);
			Add<FriendWindowTabWindowSelecter>(_friendWindow)._objectTabWindow = _friendTabs;
			Slot(UIMoveTargetWindowsType.UTWT_FRIEND, _friendWindow);
			AddChild<LobbyButtonTabFriend>(_uiRoot, "FriendButton", true)._objectTabWindow = _friendWindow;

			// Chat: the channel window (tabs normal, guild, alarm, in-game alarm), its list, the lobby's chat bar and announcement.
			GameObject _channelWindow = Found(Child(s_modals, "ChannelWindow - Modal", false));
			// Its close tap (OnClose) is the modal window's.
			Add<ModalWindow>(_channelWindow);
			ChannelChatList _chatList = Add<ChannelChatList>(Child(_channelWindow, "ChannelChatList", true));
			Add<UIWrapContent>(_chatList.gameObject);
			_chatList._ownerWindow = _channelWindow;
			// A chat row's line limits, as the window's layout sets them (ChannelManager.ResizeChatList splits lines by them).
			_chatList._maxGridCharacterCount = 40;
			_chatList._maxGridCharacterWidth = 600;
			Fill(_chatList);
			Add<UIPanel>(_chatList._objectPanel);
			_chatList._objectPanel.SetActive(true);
			ChannelWindow _channel = Fill(Add<ChannelWindow>(_channelWindow));
			_channel._objectChatList = _chatList.gameObject;
			// Its tab bar (ChannelTabType order): each tab tells the window its index (OnSelect), which unselects the others.
			_channel._objectTabButtonList = new GameObject[(int)ChannelTabType.CTT_INGAME_ALARM + 1];
			for (int i = 0; i < _channel._objectTabButtonList.Length; i++)
			{
				TabButton _tab = AddChild<TabButton>(_channelWindow, "ChannelTab" + i, true);
				_tab._uniqueIndex = i;
				_tab._objectParent = _channelWindow;
				_channel._objectTabButtonList[i] = _tab.gameObject;
			}
			AddChild<LobbyButtonChannel>(_uiRoot, "ChannelButton", true)._objectTabWindow = _channelWindow;
			ChannelChatButton _chatButton = AddChild<ChannelChatButton>(Found(Child(_uiRoot, "ChannelChatButtonParent", true)), "ChannelChatButton", false);
			_chatButton.gameObject.name = "ChannelChatButton";
			_chatButton._objectGridItem = Fill(Add<ChannelGridItem>(Child(_chatButton.gameObject, "GridItem", true))).gameObject;
			Fill(Add<ChildLabelSort>(_chatButton._objectGridItem));
			_chatButton._objectChatWindow = _channelWindow;
			// The prefab's: a new line shows for 5 seconds, on a bar 500 wide (the chat list's rows are 600).
			_chatButton._disableSeconds = 5f;
			_chatButton._chatBarWidth = 500;
			s_findList[s_findList.Count - 1] = _chatButton.gameObject;
			Found(AddChild<AnnounceBox>(_uiRoot, "AnnounceBox", false).gameObject);

			// The lobby's web event page (WebViewManager shows it in its WebViewObject).
			LobbyButtonWebView _webView = AddChild<LobbyButtonWebView>(_uiRoot, "WebViewButton", true);
			// Each lobby entry's event check (GameUtil.WebEventIssueCheck) shows its count on that button.
			AddChild<WebViewEventIssue>(_uiRoot, "WebViewEventIssue", true)._objectWebViewButton = _webView.gameObject;
			// The coupon page (in the web view) and the community home (through the publisher plug-in).
			AddChild<LobbyButtonCoupon>(_uiRoot, "CouponButton", true);
			AddChild<LobbyButtonCafe>(_uiRoot, "CafeButton", true);
			BuildLobbySettings(_uiRoot);
			BuildPlayerCardParts();
		}

		/// <summary>
		/// The user info tab's parts (PlayerUserInfoContain, in the player card built with the pvp windows): the introduction
		/// bubble, the duel's and the new-star duel's tiers with their win/loss count button, and the other player's buttons
		/// (thanks, guild, friend, chat block) and last access, all on its other user object as the party invite is.
		/// </summary>
		static void BuildPlayerCardParts()
		{
			GameObject _card = Lobby("PlayerInfoCardWindow");
			PlayerUserInfoContain _info = _card.GetComponentInChildren<PlayerUserInfoContain>(true);
			// Its NPC (the main character's, ShowNpc) with its voice (SetVoiceFile), which a tap on the NPC plays.
			NpcViewer(_info._objectNpc);
			Tap(_info._objectNpc, Add<LobbyVoicePlayer>(_info._objectNpc), "OnclickVoicePlay");
			PlayerInfoIntroduceItem _introduce = Fill(Add<PlayerInfoIntroduceItem>(_info._objectUserIntroduce));
			Fill(Add<ChildLabelSort>(_introduce._obejctSort));
			_introduce._obejctSort.SetActive(true);
			// The bubble's input writes on its label, at most 40 characters (the prefab's).
			_introduce._inputScript.label = _introduce._label;
			_introduce._inputScript.characterLimit = 40;
			// A tier's count button opens the battle count window (CreateBattleCountWindow) on the user info tab.
			Add<CreateBattleCountWindow>(_info.gameObject);
			GamePlayerInfoCardDuel _duel = Fill(Add<GamePlayerInfoCardDuel>(_info._objectDuel));
			_duel._objectParent = _info.gameObject;
			Labels(_duel._objectTierName);
			Sprites(_duel._objectTierIcon);
			Fill(Add<ChildLabelSort>(_info._objectDuel));
			GamePlayerInfoCardNewStarDuel _newStar = Fill(Add<GamePlayerInfoCardNewStarDuel>(_info._objectNewStarDuel));
			_newStar._objectParent = _info.gameObject;
			Labels(_newStar._objectTierName);
			Sprites(_newStar._objectTierIcon);
			Fill(Add<ChildLabelSort>(_info._objectNewStarDuel));

			GameObject _other = _info._objectOtherUserInfo;
			PlayerInfoOtherUserThankyou _thanks = Add<PlayerInfoOtherUserThankyou>(_other);
			_thanks._objectContain = _info.gameObject;
			_thanks._objectButton = SortedLabelButton(_other, "ThanksButton", _thanks, "OnClickThankYouPoint");
			_thanks._objectRemainText = Child(_other, "ThanksRemainText", true);
			Labels(_thanks._objectRemainText);
			// The guild button of a player in a guild shows his guild (ShowGuildInfoByData) in the guild window's info modal.
			Fill(Add<ShowGuildInfoModal>(_card))._objectGuildInfoModal = Lobby("GuildWindow - Modal").GetComponent<ShowGuildInfoModal>()._objectGuildInfoModal;
			// So does a guild row of the ranking and of its first places (TopRankingGrid).
			Add<ShowGuildInfoModal>(Lobby("TopRankingWindow - Modal"))._objectGuildInfoModal = _card.GetComponent<ShowGuildInfoModal>()._objectGuildInfoModal;
			Add<ShowGuildInfoModal>(Lobby("Top1stRankingWindow - Modal"))._objectGuildInfoModal = _card.GetComponent<ShowGuildInfoModal>()._objectGuildInfoModal;
			PlayerInfoOtherUserGuild _guild = Add<PlayerInfoOtherUserGuild>(_other);
			_guild._objectCardWindow = _card;
			_guild._objectContain = _info.gameObject;
			_guild._obejctButtonIcon = Child(_other, "GuildButtonIcon", true);
			Sprites(_guild._obejctButtonIcon);
			_guild._objectButton = SortedLabelButton(_other, "GuildButton", _guild, "OnClickGuildButton");
			PlayerInfoOtherUserFriend _friend = Add<PlayerInfoOtherUserFriend>(_other);
			_friend._objectCardWindow = _card;
			_friend._objectButton = Child(_other, "FriendButton", true);
			PlayerInfoOtherUserChatBlock _block = Add<PlayerInfoOtherUserChatBlock>(_other);
			_block._objectButton = Child(_other, "ChatBlockButton", true);
			PlayerUserInfoOtherUserInfo _access = Add<PlayerUserInfoOtherUserInfo>(_other);
			_access._objectAccessTime = Child(_other, "AccessTime", true);
			Labels(_friend._objectButton, _block._objectButton, _access._objectAccessTime);
		}

		/// <summary>A label button (SetText, SetButtonEnable; its tap calls _handler on _target while on) that lays its labels out (Sort).</summary>
		static GameObject SortedLabelButton(GameObject _parent, string _name, MonoBehaviour _target, string _handler)
		{
			GameObject _button = Child(_parent, _name, true);
			TapLabelButton(_button, _target, _handler);
			Fill(Add<ChildLabelSort>(_button));
			return _button;
		}

		/// <summary>A random box viewer's title, box and opened box images (ChangeSpriteByPath).</summary>
		internal static void RandomBoxViewerImages(RandomBoxViewer _viewer)
		{
			Sprites(_viewer._objectGoodsTitle, _viewer._objectGoodsImage, _viewer._objectGoodsImageExtend);
		}

		/// <summary>The pop-up that RandomBoxUseWindow is (used by the item inventory, the mail and the battle result's box).</summary>
		static GameObject RandomBoxUseWindowObject(GameObject _parent)
		{
			RandomBoxUseWindow _window = Fill(AddChild<RandomBoxUseWindow>(_parent, "RandomBoxUseWindow", false));
			RandomBoxViewerImages(Fill(Add<RandomBoxViewer>(_window._objectTouchCard)));
			return _window.gameObject;
		}

		/// <summary>A list's scroll panel (the lists send it Init and SetMovePanel), scrolling along _movement.</summary>
		internal static GameObject ScrollPanel(GameObject _parent, string _name = "Panel", UIScrollView.Movement _movement = UIScrollView.Movement.Horizontal)
		{
			GameObject _panel = Child(_parent, _name, true);
			Add<UIPanel>(_panel);
			Add<UIScrollView>(_panel).movement = _movement;
			Add<ScrollPanelInit>(_panel);
			return _panel;
		}

		static GameObject FindMessageBox()
		{
			return s_findList.Find(_object => _object.name == "MessageBox");
		}

		/// <summary>A friend tab's panel with its list grid (FriendListGrid on a UIWrapContent, shown through its panel).</summary>
		static GameObject FriendContain<T>(GameObject _parent, string _name) where T : Component
		{
			GameObject _contain = Child(_parent, _name, false);
			T _script = Add<T>(_contain);
			FriendListGrid _grid = Add<FriendListGrid>(Child(_contain, "FriendInven", true));
			Add<UIWrapContent>(_grid.gameObject);
			_grid._objectParent = _contain;
			_grid._objectContain1 = _contain;
			_grid._objectMessageBox = FindMessageBox();
			// The list's panel and empty label sit beside it: the rows are all its children.
			_grid._objectPanel = ScrollPanel(_contain);
			_grid._objectEmpty = Child(_contain, "Empty", false);
			Labels(_grid._objectEmpty);
			Fill(_grid);
			System.Reflection.FieldInfo _inven = typeof(T).GetField("_friendInven");
			_inven.SetValue(_script, _grid.gameObject);
			Fill(_script);
			// A row's card button asks the grid's object for the player's card.
			PlayerCard(_grid.gameObject);
			MyFriendListContain _mine = _script as MyFriendListContain;
			if (_mine != null)
			{
				// The friends tab's no-friend label takes its text (SetText) while the list is empty.
				Labels(_mine._nullLabel);
			}
			FindFriendContain _find = _script as FindFriendContain;
			if (_find != null)
			{
				// The search reads the typed name from the input's label.
				_find._input.label = _find._findID;
			}
			return _contain;
		}
	}
}
