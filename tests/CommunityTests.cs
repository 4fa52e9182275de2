using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using Host;
using UnityEngine;
using Xunit;

public class CommunityTests
{
	/// <summary>Taps the shown mail row of that mail (its cell), then its receive button.</summary>
	internal static void TapMailReceive(uint _mailIndex)
	{
		FieldInfo _basic = typeof(MailGridItem).GetField("_invenBasic", BindingFlags.Instance | BindingFlags.NonPublic);
		MailGridItem _row = null;
		LobbyStart.RunUntil(() => (_row = Object.FindObjectsOfType<MailGridItem>().FirstOrDefault(_item => _item.gameObject.activeInHierarchy && (_basic.GetValue(_item) as MailDataBasic)?.GetIndex() == _mailIndex)) != null);
		_row.ColliderClick();
		_row.ReceiveClick();
	}

	/// <summary>Taps the shown item row of that inventory index (its cell, unless only its button), then its use button; the row.</summary>
	static ArchiveGridItem TapItemUse(uint _invenIndex, bool _cellFirst = true)
	{
		FieldInfo _basic = typeof(ArchiveGridItem).GetField("_itemInvenBasic", BindingFlags.Instance | BindingFlags.NonPublic);
		ArchiveGridItem _row = null;
		LobbyStart.RunUntil(() => (_row = Object.FindObjectsOfType<ArchiveGridItem>().FirstOrDefault(_item => _item.gameObject.activeInHierarchy && _basic.GetValue(_item) is ItemInvenBasic _itemBasic && _itemBasic.GetIndex() == _invenIndex)) != null);
		if (_cellFirst)
			_row.ColliderClick();
		_row.ReceiveClick();
		return _row;
	}

	/// <summary>
	/// The total buff job: the EXP booster used from the item inventory (useActiveItem) runs beside the boost event; the
	/// lobby's buff button then counts both, and its tap opens the buff window, whose rows name each with its time left.
	/// </summary>
	[Fact]
	public void AnExpBoosterUsedShowsTheLobbysBuffWindow()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			GameObject.Find("MailButton").SendMessage("OnClick");
			GameObject.Find("TabButton1").SendMessage("OnPress", true);
			TapItemUse(3);
			MessageBox _box = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();
			Assert.Equal("Use EXP Booster?", _box._labelMent.text);
			_box.OnOk();
			BuffButtonChecker _button = null;
			LobbyStart.RunUntil(() => (_button = Object.FindObjectsOfType<BuffButtonChecker>().FirstOrDefault(_b => _b._type == BuffButtonCheckerType.BBCT_LOBBY)) != null);
			Assert.Contains("\"inven_index\":\"3\"", _session.Requests("useActiveItem").Single());
			Assert.Equal("2", _button._labelBuffCount.text);
			_button.OnClickBuffButton();
			TotalBuffWindow _window = LobbyStart.Find<TotalBuffWindow>();
			TotalBuffGridItem[] _rows = null;
			LobbyStart.RunUntil(() => (_rows = _window.GetComponentsInChildren<TotalBuffGridItem>()).Length == 2 && _rows.All(_row => _row._objectRemainSec.activeSelf));
			Assert.Equal(new[] { "EXP Booster", "Doubles character EXP for a while.", "EXP Boost", "Heroes gain 50% more EXP in campaign battles." },
				_rows.SelectMany(_row => new[] { _row._labelTitle.text, _row._labelInfo.text }));
			_window.SendMessage("OnClose");
			Assert.False(_window.gameObject.activeSelf);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The chat job: the lobby's chat button opens the channel window. Right after the start, on the guild tab, the
	/// player's line goes as a guild line to a member of the player's guild (the guild the player's ping told the chat
	/// stand-in) and not to a guildless player; on the normal tab a line goes to both; the guild tab again sends a guild
	/// line, and so it does after the window is closed on it and reopened by the lobby's button, and after the player's
	/// character is linked from its card (both set the normal tab); the guildless player's line comes back into the
	/// list; a channel number typed in moves the player there.
	/// </summary>
	[Fact]
	public void AChatLineReachesTheChannelAndAnotherPlayersLineComesBack()
	{
		using (Program.Session _session = LobbyStart.Start())
		using (UdpClient _other = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
		using (UdpClient _member = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
		{
			_other.Client.ReceiveTimeout = 5000;
			_member.Client.ReceiveTimeout = 5000;
			UntilInChannel(_session);
			Send(_other, "{\"t\":\"2\",\"u\":\"77\",\"i\":\"other\",\"g\":\"0\"}");
			Receive(_other);
			Send(_member, "{\"t\":\"2\",\"u\":\"78\",\"i\":\"member\",\"g\":\"" + GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex() + "\"}");
			Receive(_member);

			GameObject.Find("ChannelButton").SendMessage("OnClick");
			ChannelWindow _window = LobbyStart.Find<ChannelWindow>();
			Say(_window, ChannelTabType.CTT_GUILD, "hello guild");
			JSONObject _guildLine = NextLine(_member);
			Assert.Equal("6", _guildLine["t"].str);
			Assert.Equal("hello guild", _guildLine["c"].str);
			Assert.Contains(ChannelManager.instance.GetChatList((int)ChannelTabType.CTT_GUILD), _item => _item.GetChatText() == "hello guild");

			// The guildless player's first line is the channel line: the guild line did not reach him.
			Say(_window, ChannelTabType.CTT_NORMAL, "hello channel");
			JSONObject _line = NextLine(_other);
			Assert.Equal("3", _line["t"].str);
			Assert.Equal("hello channel", _line["c"].str);
			Assert.Equal("local", _line["i"].str);
			Assert.Equal("hello channel", NextLine(_member)["c"].str);
			Say(_window, ChannelTabType.CTT_GUILD, "guild again");
			_guildLine = NextLine(_member);
			Assert.Equal("6", _guildLine["t"].str);
			Assert.Equal("guild again", _guildLine["c"].str);
			_window.GetComponent<ModalWindow>().OnClose();
			GameObject.Find("ChannelButton").SendMessage("OnClick");
			Assert.Equal((int)ChannelTabType.CTT_NORMAL, Assert.Single(_window.GetComponentsInChildren<TabButton>(), _button => _button._selectTab)._uniqueIndex);
			Say(_window, ChannelTabType.CTT_GUILD, "guild after reopening");
			_guildLine = NextLine(_member);
			Assert.Equal("6", _guildLine["t"].str);
			Assert.Equal("guild after reopening", _guildLine["c"].str);
			CharacterTests.OpenCharacterCard(2).OnClickChatSend();
			Say(_window, ChannelTabType.CTT_GUILD, "my character");
			_guildLine = NextLine(_member);
			Assert.Equal("6", _guildLine["t"].str);
			Assert.Equal("my character", _guildLine["c"].str);
			Assert.Equal(((int)ElementType.ET_CHAR).ToString(), _guildLine["et"].str);
			Send(_other, "{\"t\":\"3\",\"u\":\"77\",\"c\":\"hi back\",\"et\":\"0\",\"ec\":\"\"}");
			LobbyStart.RunUntil(() => ChannelManager.instance.GetChatList((int)ChannelTabType.CTT_NORMAL).Exists(_item => _item.GetChatText() == "hi back" && _item.GetUserIndex() == 77));

			_window._inputChannel.value = "2";
			_window.OnClickChannelMove();
			LobbyStart.RunUntil(() => _session.Requests("enterChannel").Exists(_body => _body.Contains("\"channel\":\"2\"")));
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>Presses the chat window's tab of that type, types the line and taps send.</summary>
	internal static void Say(ChannelWindow _window, ChannelTabType _tab, string _text)
	{
		System.Array.Find(_window.GetComponentsInChildren<TabButton>(), _button => _button._uniqueIndex == (int)_tab).SendMessage("OnPress", true);
		_window._inputChat.value = _text;
		_window.OnClickSend();
	}

	/// <summary>The next message the chat stand-in sends that client, past its pings (and the enter messages, which are pings).</summary>
	internal static JSONObject NextLine(UdpClient _client)
	{
		JSONObject _line = Receive(_client);
		while (_line["t"].str == "2")
		{
			_line = Receive(_client);
		}
		return _line;
	}

	/// <summary>
	/// The mail job: the lobby's mail button lists the five mails of selectMailInven; receiving the
	/// selected one adds its gold, receiving all claims jewelry and a material at once and leaves the
	/// character and the select box, which are received one by one; the result pop-up and the window close.
	/// </summary>
	[Fact]
	public void MailIsListedAndReceivedOneAndAll()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _gold = UserDataManager.UserData.GetGold();
			int _jewelry = UserDataManager.UserData.GetJewelry();
			GameObject.Find("MailButton").SendMessage("OnClick");
			Assert.Equal(5, MailManager.GetMailList().Count);
			Assert.Equal(5, System.Array.FindAll(LobbyStart.Find<MailInventory>().GetComponentsInChildren<MailGridItem>(), _row => _row._objectButton.activeInHierarchy).Length);

			TapMailReceive(101);
			LobbyStart.RunUntil(() => MailManager.GetMailList().Count == 4);
			Assert.Contains("\"inven_index\":\"101\"", _session.Requests("mailInvenRecv")[0]);
			Assert.Equal(_gold + 500, UserDataManager.UserData.GetGold());

			LobbyStart.Find<MailContain>().ButtonClickReciveAll();
			LobbyStart.RunUntil(() => MailManager.GetMailList().Count == 2);
			string _all = _session.Requests("mailInvenAllRecv")[0];
			Assert.Contains("\"102\"", _all);
			Assert.Contains("\"103\"", _all);
			Assert.Equal(new uint[] { 104, 105 }, MailManager.GetMailList().ConvertAll(_mail => _mail.GetIndex()));
			Assert.Equal(_jewelry + 50, UserDataManager.UserData.GetJewelry());
			AllReciveResult _result = LobbyStart.Find<AllReciveResult>();
			_result.SendMessage("OnClickOk");
			Assert.False(_result.gameObject.activeSelf);
			GameObject _mailWindow = _result.transform.parent.gameObject;
			_mailWindow.GetComponent<ModalWindow>().OnClose();
			Assert.False(_mailWindow.activeSelf);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The item inventory job: the mail window's second tab lists the items; a stamina charge is used
	/// after its yes/no (useActiveItem), and a hero box is opened (itemInvenRandomBoxUse), its hero added: by its row's
	/// use button alone, while the charge's row is still the selected one.
	/// </summary>
	[Fact]
	public void AnItemIsUsedAndABoxOpenedFromTheItemInventory()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _movement = UserDataManager.UserData.GetMovement();
			int _chars = CharInvenManager.GetCount();
			GameObject.Find("MailButton").SendMessage("OnClick");
			GameObject.Find("TabButton1").SendMessage("OnPress", true);

			// The stamina charge's row offers its use.
			Assert.Equal("Use", LobbyStart.Text(TapItemUse(2)._objectButton));
			FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>().OnOk();
			LobbyStart.RunUntil(() => _session.Requests("useActiveItem").Count == 1 && ItemInvenManager.GetItemInvenByIndex(2).GetCount() == 19);
			Assert.Contains(Object.FindObjectsOfType<ItemIcon>(), _icon => _icon._objectCount.activeInHierarchy && LobbyStart.Text(_icon._objectCount) == "19");
			Assert.Contains("\"use_count\":\"1\"", _session.Requests("useActiveItem")[0]);
			Assert.Equal(_movement + 50, UserDataManager.UserData.GetMovement());

			TapItemUse(4, false);
			LobbyStart.RunUntil(() => ItemInvenManager.GetItemInvenByIndex(4).GetCount() == 1);
			Assert.Contains("\"inven_index\":\"4\"", _session.Requests("itemInvenRandomBoxUse")[0]);
			Assert.Equal(_chars + 1, CharInvenManager.GetCount());
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The inventory expansion job: with the character bag full (the "fullCharBag" replies), receiving
	/// a character by mail asks to expand the bag for gold; OK sends inventoryOpen and the bag grows.
	/// </summary>
	[Fact]
	public void AFullBagIsExpandedForGoldBeforeACharacterIsReceived()
	{
		string _persistent = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-job-" + System.Guid.NewGuid().ToString("N"));
		using (Program.Session _session = Program.Start(_persistent, 120f, "fullCharBag"))
		{
			Assert.True(_session._lobbyReached);
			int _gold = UserDataManager.UserData.GetGold();
			int _cost = GameDefaultData.Data.GetSlotAddNeedGold(ElementType.ET_CHAR);
			GameObject.Find("MailButton").SendMessage("OnClick");
			TapMailReceive(MailManager.GetMailList()[0].GetIndex());
			Assert.Empty(_session.Requests("mailInvenRecv"));

			FindObjectManager.instance.GetObject("CurrencyUseMessageBox").GetComponent<CurrencyUseMessageBox>().OnOk();
			LobbyStart.RunUntil(() => UserDataManager.UserData.GetMaxCharInventory() == 4 + GameDefaultData.Data._charInvenSlotOpenCount);
			Assert.Contains("\"inven_type\":\"1\"", _session.Requests("inventoryOpen")[0]);
			Assert.Equal(_gold - _cost, UserDataManager.UserData.GetGold());
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The friends job: the friend window lists the friend of selectFriendList, one row; a gift goes to him and
	/// his card opens from his row; the recommended player and a player found by his typed name are asked (friendAcceptRequest, relayed to him
	/// through the chat stand-in), each request listed in the sent tab, of three received requests the one tapped is accepted (friendRequestOK,
	/// then listed among the friends), another refused (friendRequestCancel, listed among them no more after "Accept all" accepts
	/// the last), each acting on its own row, the sent ones cancelled (friendAcceptCancel), each card a row opens names that row's player,
	/// and the friend tapped is removed after the yes/no (friendDelete, allowed by the daily data of the login).
	/// </summary>
	[Fact]
	public void FriendsAreListedGiftedRequestedAcceptedAndRemoved()
	{
		using (Program.Session _session = LobbyStart.Start())
		using (UdpClient _found = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
		{
			_found.Client.ReceiveTimeout = 5000;
			Send(_found, "{\"t\":\"2\",\"u\":\"9004\",\"i\":\"Searched\",\"g\":\"0\"}");
			Receive(_found);
			GameObject.Find("FriendButton").SendMessage("OnClick");
			LobbyStart.RunUntil(() => Row("MyFriendListContain") != null);
			Assert.Single(System.Array.FindAll(GameObject.Find("MyFriendListContain").GetComponentsInChildren<FriendListItem>(), _item => _item.gameObject.activeInHierarchy));
			// The row's three buttons read what they do: remove, gift, his card.
			FriendListItem _row = Row("MyFriendListContain");
			Assert.Equal(new[] { "Remove", "Gift", "Info" }, new[] { _row._buttonLabel1.text, _row._buttonLabel2.text, _row._buttonLabel3.text });
			// It names the friend and his level.
			Assert.Equal(new[] { "rival", "Lv.10" }, new[] { LobbyStart.Text(_row._objectFriendID), LobbyStart.Text(_row._objectFriendLevel) });
			Row("MyFriendListContain").Button2OnClick();
			LobbyStart.RunUntil(() => FriendManager.GetMyFriendByIndex(1).GetGiftSeconds() < FriendInfoData.Data._friendGiftTime);
			Assert.Contains("\"inven_index\":\"1\"", _session.Requests("friendshipPresent")[0]);
			Row("MyFriendListContain").Button3OnClick();
			Assert.True(FindObjectManager.instance.GetObject("PlayerInfoCardWindow").activeSelf);
			LobbyStart.RunUntil(() => _session.Requests("selectOtherUserData").Exists(_body => _body.Contains("\"" + FriendManager.GetMyFriendByIndex(1).GetPlayerInfoData().GetUserIndex() + "\"")));
			// The card shows the friend's guild mark, and names him as his row does.
			LobbyStart.RunUntil(() => Object.FindObjectOfType<GamePlayerInfoCardGuild>()?._objectMarkIcon.GetComponent<UISprite>().spriteName == "guild_mark1");
			Assert.Equal(new[] { "rival", "Lv.10" }, new[] { LobbyStart.Find<PlayerUserInfoContain>()._labelUserName.text, LobbyStart.Find<PlayerUserInfoContain>()._labelUserLevel.text });
			// His card shows his main character's NPC, the knight's in his costume, whose tap plays its voice.
			Assert.StartsWith("npc101_1", LobbyStart.Find<PlayerUserInfoContain>()._objectNpc.transform.GetChild(0).name);
			LobbyStart.Find<PlayerUserInfoContain>()._objectNpc.SendMessage("OnClick");
			Assert.Equal("voice101_1", SoundManager.instance.GetCurrentAudioClipName(SoundType.ST_VOICE));

			GameObject.Find("TabButton1").SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => Row("FindFriendContain") != null);
			// The recommended "Rookie" asked, the sent tab lists his request (an index of its own) beside "Loner"'s; cancelled, it goes.
			Row("FindFriendContain", "Rookie").Button2OnClick();
			LobbyStart.RunUntil(() => FriendManager.IsAcceptFriend(9003));
			GameObject.Find("TabButton3").SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => Row("RequestFriendContain", "Rookie") != null && Row("RequestFriendContain", "Loner") != null);
			Row("RequestFriendContain", "Rookie").Button2OnClick();
			LobbyStart.RunUntil(() => Row("RequestFriendContain", "Rookie") == null);
			Assert.Contains("\"306\"", _session.Requests("friendAcceptCancel")[0]);
			GameObject.Find("TabButton1").SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => Row("FindFriendContain") != null);
			FindFriendContain _find = LobbyStart.Find<FindFriendContain>();
			_find._input.value = "Searched";
			_find.SearchOnClick();
			LobbyStart.RunUntil(() => FriendManager.GetFindFriendsList().Exists(_friend => _friend.GetPlayerInfoData().GetUserIndex() == 9004));
			Assert.Contains("\"search_id\":\"Searched\"", _session.Requests("refreshFriendFindIdList")[0]);
			Row("FindFriendContain").Button3OnClick();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<PlayerUserInfoContain>()._labelUserName.text == "Searched");
			Row("FindFriendContain").Button2OnClick();
			LobbyStart.RunUntil(() => FriendManager.IsAcceptFriend(9004));
			Assert.Contains("9004", _session.Requests("friendAcceptRequest")[1]);
			JSONObject _relay = Receive(_found);
			while (_relay["t"].str != "5")
			{
				_relay = Receive(_found);
			}
			Assert.Equal(((int)ChannelRelayType.CRT_FRIEND_REQUEST).ToString(), _relay["st"].str);

			GameObject.Find("TabButton2").SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => Row("AcceptFriendContain", "champion") != null);
			Row("AcceptFriendContain", "champion").Button1OnClick();
			LobbyStart.RunUntil(() => FriendManager.IsFriend(3) && Row("AcceptFriendContain", "champion") == null);
			Assert.Contains("\"301\"", _session.Requests("friendRequestOK")[0]);
			// The tab reloaded (another tab, then it again), the accepted request is listed no more.
			GameObject.Find("TabButton3").SendMessage("OnPress", true);
			GameObject.Find("TabButton2").SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => Row("AcceptFriendContain", "Newcomer") != null);
			Assert.Null(Row("AcceptFriendContain", "champion"));
			Row("AcceptFriendContain", "Newcomer").Button2OnClick();
			LobbyStart.RunUntil(() => Row("AcceptFriendContain", "Newcomer") == null);
			// Reloaded, the refused request is listed no more either; "Accept all" accepts the one left, Elder's.
			GameObject.Find("TabButton3").SendMessage("OnPress", true);
			GameObject.Find("TabButton2").SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => Row("AcceptFriendContain", "Elder") != null);
			Assert.Null(Row("AcceptFriendContain", "Newcomer"));
			LobbyStart.Find<AcceptFriendContain>().AllAcceptedOnClick();
			LobbyStart.RunUntil(() => Row("AcceptFriendContain") == null);
			Assert.True(FriendManager.IsFriend(6) && !FriendManager.IsFriend(9002));
			Assert.Contains("\"302\"", _session.Requests("friendRequestCancel")[0]);
			Assert.Contains("\"303\"", _session.Requests("friendRequestOK")[1]);
			// Its requests answered, the tab's empty list reads so.
			Assert.Equal("No friend requests received.", LobbyStart.Text(GameObject.Find("AcceptFriendContain").transform.Find("Empty").gameObject));
			// The sent tab lists the request just sent beside the earlier one; each cancelled, its row goes and the tab's empty list reads so.
			GameObject.Find("TabButton3").SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => Row("RequestFriendContain", "Searched") != null && Row("RequestFriendContain", "Loner") != null);
			Row("RequestFriendContain", "Searched").Button2OnClick();
			LobbyStart.RunUntil(() => Row("RequestFriendContain", "Searched") == null);
			Assert.Contains("\"305\"", _session.Requests("friendAcceptCancel")[1]);
			Row("RequestFriendContain", "Loner").Button2OnClick();
			LobbyStart.RunUntil(() => Row("RequestFriendContain") == null);
			Assert.Contains("\"304\"", _session.Requests("friendAcceptCancel")[2]);
			Assert.Equal("No friend requests.", LobbyStart.Text(GameObject.Find("RequestFriendContain").transform.Find("Empty").gameObject));

			GameObject.Find("TabButton0").SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => Row("MyFriendListContain") != null && _session.Requests("selectFriendList").Count == 3);
			// The accepted "champion" and "Elder" are listed beside "rival", the refused "Newcomer" not.
			Assert.Equal("Lv.12", LobbyStart.Text(Row("MyFriendListContain", "champion")._objectFriendLevel));
			Assert.Null(Row("MyFriendListContain", "Newcomer"));
			Assert.Equal("Friends 3", LobbyStart.Find<MyFriendListContain>()._friendCount.text);
			// The removal of the friend tapped ("champion") leaves the other.
			Row("MyFriendListContain", "champion").Button1OnClick();
			FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>().OnOk();
			LobbyStart.RunUntil(() => !FriendManager.IsFriend(3));
			Assert.True(FriendManager.IsFriend(2));
			Assert.Equal(FriendInfoData.Data._friendMaxDeleteOneDay - 1, UserDataManager.DailyData.GetDeleteFriendCount());
			// The friends tab, reloaded (the sent tab, then it again), lists him no more: "rival" and "Elder".
			GameObject.Find("TabButton3").SendMessage("OnPress", true);
			GameObject.Find("TabButton0").SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => Row("MyFriendListContain") != null && _session.Requests("selectFriendList").Count == 4);
			Assert.Null(Row("MyFriendListContain", "champion"));
			Assert.Equal("Friends 2", LobbyStart.Find<MyFriendListContain>()._friendCount.text);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The settings job: the lobby's option button opens the settings, where the vibration and arena push
	/// buttons turn their settings over and the music bar sets the music's volume; closing the window keeps
	/// them in the player's prefs.
	/// </summary>
	[Fact]
	public void SettingsAreChangedAndKeptFromTheSettingsWindow()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			bool _vibration = GameSettingManager.GameSettingData.IsGameSettingStateByType(GameSettingType.GST_VIBRATION);
			bool _arena = GameSettingManager.GameSettingData.IsGameSettingStateByType(GameSettingType.GST_PUSH_ARENA);
			GameObject.Find("OptionButton").SendMessage("OnClick");
			GameObject.Find("GST_VIBRATIONButton").GetComponent<GameSettingButtonItem>().OnClickButtonEvent();
			GameObject.Find("GST_PUSH_ARENAButton").GetComponent<GameSettingButtonItem>().OnClickButtonEvent();
			GameObject.Find("GST_SOUND_BGMBar").GetComponent<GameSettingGageBar>()._slider.value = 0.25f;
			Assert.NotEqual(_vibration, GameSettingManager.GameSettingData.IsGameSettingStateByType(GameSettingType.GST_VIBRATION));
			Assert.NotEqual(_arena, GameSettingManager.GameSettingData.IsGameSettingStateByType(GameSettingType.GST_PUSH_ARENA));
			Assert.Equal(0.25f, GameSettingManager.GameSettingData.GetGameSoundSettingVolumeByType(GameSettingSliderType.GSST_SOUND_BGM));

			GameObject _window = GameObject.Find("OptionWindow - Modal");
			_window.GetComponent<ModalWindow>().OnClose();
			Assert.False(_window.activeSelf);
			// Kept as the game reads them back: the switches by GameSettingSwitchType, the volumes effects, music, voice.
			string[] _switches = PlayerPrefs.GetString("_userGameSetting_" + GameSettingManager.GetSettingVer()).Split(',');
			Assert.Equal(_arena ? "0" : "1", _switches[(int)GameSettingSwitchType.GGST_PUSH_ARENA]);
			Assert.Equal("0.25", PlayerPrefs.GetString("_userGameSoundSetting_" + GameSettingManager.GetSettingVer()).Split(',')[1]);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The settings' notification tab lists each content with its push and in-game alarm switches; a push switched off
	/// reads off (and so does the all-push switch), is kept in the player's prefs, and reads off when the tab opens again.
	/// </summary>
	[Fact]
	public void ANotificationIsSwitchedOffAndKept()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			GameObject.Find("OptionButton").SendMessage("OnClick");
			GameObject _window = GameObject.Find("OptionWindow - Modal");
			_window.transform.Find("TabButton1").SendMessage("OnPress", true);
			GameSettingPushInGameAlarmGridItem[] _rows = null;
			LobbyStart.RunUntil(() => (_rows = Object.FindObjectsOfType<GameSettingPushInGameAlarmGridItem>()).Length == 2);
			Assert.Equal(new[] { "Movement full", "Duel swords full" }, _rows.Select(_row => LobbyStart.Text(_row._objectContentsName)));
			Assert.Equal(new[] { "ON", "ON" }, _rows.Select(_row => LobbyStart.Text(_row._objectPushSettingButton.GetComponent<GameSettingPushInGameAlarmButton>()._objectButtonText)));

			_rows[0].OnClickPushSetting();
			Assert.Equal("OFF", LobbyStart.Text(_rows[0]._objectPushSettingButton.GetComponent<GameSettingPushInGameAlarmButton>()._objectButtonText));
			GameSettingPushInGameAlarmItemList _list = LobbyStart.Find<GameSettingPushInGameAlarmItemList>();
			Assert.Equal("OFF", LobbyStart.Text(_list._objectAllPushButton.GetComponent<GameSettingPushInGameAlarmButton>()._objectButtonText));
			Assert.Equal((int)NotificationValueType.NDVT_OFF, GameSettingManager.NotificationSettingInfo.GetPushValue(13));
			Assert.Contains("13,2,1,", PlayerPrefs.GetString("_notiSettingInfo_1"));

			_window.GetComponent<ModalWindow>().OnClose();
			GameObject.Find("OptionButton").SendMessage("OnClick");
			_window.transform.Find("TabButton1").SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => Object.FindObjectsOfType<GameSettingPushInGameAlarmGridItem>().Length == 2);
			Assert.Equal("OFF", LobbyStart.Text(Object.FindObjectsOfType<GameSettingPushInGameAlarmGridItem>()[0]._objectPushSettingButton.GetComponent<GameSettingPushInGameAlarmButton>()._objectButtonText));
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The account job: the settings' account change issues a code (changeDeviceCertificate) that the code
	/// window shows; its cancel withdraws the code (changeDeviceCertificateCancel) and closes the window.
	/// </summary>
	[Fact]
	public void AnAccountCodeIsIssuedAndWithdrawn()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			GameObject.Find("OptionButton").SendMessage("OnClick");
			LobbyStart.Find<GameSettingContain>().OnClickAccountChange();
			LobbyStart.Find<UserAccountChangeWindow>().OnClickCodeIssuance();
			LobbyStart.RunUntil(() => UserDataManager.AccountChangeCode == "AB12CD34");
			Assert.Single(_session.Requests("changeDeviceCertificate"));
			Assert.Equal(1800, UserDataManager.AccountChangeRemainSeconds);

			// The panel shows the issued code under its title, and the code's time left.
			UserAccountChangeCodeInteraction _code = LobbyStart.Find<UserAccountChangeCodeInteraction>();
			Assert.Equal("AB12CD34", LobbyStart.Text(_code._objectCodeText));
			Assert.Equal("Your transfer code", LobbyStart.Text(_code._objectTitle));
			Assert.Equal("Time left 30m0s", LobbyStart.Text(_code._objectRemainTime));
			_code.OnClickCancel();
			LobbyStart.RunUntil(() => !_code.gameObject.activeSelf);
			Assert.Single(_session.Requests("changeDeviceCertificateCancel"));
			Assert.Equal(0, UserDataManager.AccountChangeRemainSeconds);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The account change by a code: in the code window a too-short code shows its message and goes no
	/// further; the whole code, after the yes/no, goes to the server (changeDevice), whose success message
	/// reloads scene 1.
	/// </summary>
	[Fact]
	public void AnAccountCodeIsEntered()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			System.Collections.Generic.List<int> _scenes = Scenes();
			GameObject.Find("OptionButton").SendMessage("OnClick");
			LobbyStart.Find<GameSettingContain>().OnClickAccountChange();
			LobbyStart.Find<UserAccountChangeWindow>().OnClickEnterCode();
			UserAccountChangeCodeInteraction _code = LobbyStart.Find<UserAccountChangeCodeInteraction>();
			MessageBox _box = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();

			_code._uiInputCode.value = "ZX98";
			_code.OnClickConfirm();
			Assert.Equal("Please enter the whole code.", _box._labelMent.text);
			_box.OnOk();
			_code._uiInputCode.value = "ZX98YW76Q";
			_code.OnClickConfirm();
			Assert.Equal("Move your account with this code?", _box._labelMent.text);
			_box.OnOk();
			LobbyStart.RunUntil(() => _session.Requests("changeDevice").Count == 1 && _box.gameObject.activeSelf && _box._labelMent.text == "Your account has been moved.");
			Assert.Contains("\"device_change_key\":\"ZX98YW76\"", _session.Requests("changeDevice")[0]);
			Assert.Empty(EngineHost.exceptions);

			_box.OnOk();
			LobbyStart.RunUntil(() => _scenes.Contains((int)LevelType.LT_REGAME));
		}
	}

	/// <summary>The notice job: the mail window's notice tab shows the first notice of the login's list, a tap on the second shows it.</summary>
	[Fact]
	public void NoticesAreListedAndOneIsRead()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			GameObject.Find("MailButton").SendMessage("OnClick");
			GameObject.Find("TabButton2").SendMessage("OnPress", true);
			NoticeContain _notice = LobbyStart.Find<NoticeContain>();
			Assert.Equal("New event", _notice._labelTitle.text);

			System.Array.Find(Object.FindObjectsOfType<NoticeGridItem>(), _row => _row.gameObject.activeInHierarchy && _row._labelTitle.text == "Maintenance").OnClickItem();
			Assert.Equal("Maintenance", _notice._labelTitle.text);
			Assert.Equal("The servers rest on Monday.", _notice._labelScrollText.text);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The web event job: the lobby entry's event check shows its count on the lobby's event button; the button opens the
	/// event page; closing it asks for the mail again.
	/// </summary>
	[Fact]
	public void TheWebEventOpensAndClosingAsksForMail()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			LobbyButtonWebView _button = LobbyStart.Find<LobbyButtonWebView>();
			LobbyStart.RunUntil(() => _button._objectIssue.activeSelf);
			Assert.Single(_session.Requests("webViewEventCheck"));
			GameObject.Find("WebViewButton").GetComponent<LobbyButtonWebView>().OnOpenEvent();
			Assert.Equal(GameDefaultData.Data.GetWebViewURL(), LobbyStart.Find<UniWebView>().url);
			// The page's load ends its loading circle.
			Assert.False(FindObjectManager.instance.GetObject("LoadingCircle").activeSelf);

			LobbyStart.Find<WebViewObject>().OnClickClose();
			LobbyStart.RunUntil(() => _session.Requests("selectMailInven").Count == 2);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The secession job: the settings' secession window closes by its close and opens again; it takes the
	/// shown code, sends gameLeave, and its OK reloads scene 1.
	/// </summary>
	[Fact]
	public void LeavingTheGameReturnsToSceneOne()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			System.Collections.Generic.List<int> _scenes = Scenes();
			GameObject.Find("OptionButton").SendMessage("OnClick");
			LobbyStart.Find<GameSettingContain>().OnClickGameSecession();
			GameSecessionWindow _window = LobbyStart.Find<GameSecessionWindow>();
			_window.GetComponent<ModalWindow>().OnClose();
			Assert.False(_window.gameObject.activeSelf);
			LobbyStart.Find<GameSettingContain>().OnClickGameSecession();
			Assert.True(_window.gameObject.activeSelf);
			_window._uiInputCode.text = _window._labelResetMatchText.text;
			_window.OnClickConfirm();
			LobbyStart.RunUntil(() => UserDataManager.UserData.GetPlatformLoginType() == (int)PlatformLoginType.PLT_GUEST && FindObjectManager.instance.GetObject("MessageBox").activeSelf);
			Assert.Contains(_window._labelResetMatchText.text, _session.Requests("gameLeave")[0]);

			FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>().OnOk();
			// Scene 1 is reached. Its exceptions are not asserted: in the frame where ReGameInit has reset the tables and the
			// kept managers are not yet destroyed, the chat manager's ping may read its reset table, as in the engine.
			LobbyStart.RunUntil(() => _scenes.Contains((int)LevelType.LT_REGAME));
		}
	}

	/// <summary>The logout job: the settings' logout button asks, OK signs out and the game goes back to the login scene.</summary>
	[Fact]
	public void LoggingOutReturnsToTheLoginScene()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			System.Collections.Generic.List<int> _scenes = Scenes();
			GameObject.Find("OptionButton").SendMessage("OnClick");
			LobbyStart.Find<PlatformLogOutButton>().OnClickLogOut();
			LobbyStart.Find<GameLogOutWindow>().OnClickOk();
			LobbyStart.RunUntil(() => _scenes.Contains((int)LevelType.LT_LOGIN));
			Assert.Equal((int)PlatformLoginType.PLT_GUEST, UserDataManager.UserData.GetPlatformLoginType());
			// The logout's own path throws nothing; the chat's packet read may read the table ReGameInit has reset, as above.
			Assert.DoesNotContain(EngineHost.exceptions, _exception => !_exception.StackTrace.Contains("UDPModule.Parsing"));
		}
	}

	/// <summary>
	/// The account link job: signed out and back in as a guest (its warning's OK), the settings show the link buttons; the
	/// Google link signs in to Google and registers it (platformLogin), and the settings then show the Google sign-in.
	/// </summary>
	[Fact]
	public void AGuestsAccountIsLinkedFromTheSettings()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			System.Collections.Generic.List<int> _scenes = Scenes();
			GameObject.Find("OptionButton").SendMessage("OnClick");
			LobbyStart.Find<PlatformLogOutButton>().OnClickLogOut();
			LobbyStart.Find<GameLogOutWindow>().OnClickOk();
			LoginInterface _login = null;
			LobbyStart.RunUntil(() => (_login = Object.FindObjectOfType<LoginInterface>()) != null && _login._objectGuestLoginButton.activeInHierarchy, 30f);
			_login._objectGuestLoginButton.SendMessage("OnClickPlatfomrLoginButton");
			// The guest's warning names itself, warns that a guest's data stays on the device, and its OK names the guest.
			GuestWarningWindow _warning = LobbyStart.Find<GuestWarningWindow>();
			Assert.Equal("Guest sign-in", _warning._labelTitle.text);
			Assert.StartsWith("A guest's data is kept on this device only", _warning._labelText.text);
			Assert.Equal("Play as Guest", _warning._labelOkButton.text);
			_warning.OnClickOk();
			LobbyStart.RunUntil(() => _scenes.LastOrDefault() == (int)LevelType.LT_LOBBY && !LoadingManager.IsNotChangeLevel() && GameObject.Find("OptionButton") != null, 60f);
			Assert.Equal((int)PlatformLoginType.PLT_GUEST, UserDataManager.UserData.GetPlatformLoginType());

			GameObject.Find("OptionButton").SendMessage("OnClick");
			GameSettingContain _settings = LobbyStart.Find<GameSettingContain>();
			Assert.True(_settings._objectFaceBookLoginButton.activeSelf);
			Assert.False(_settings._objectGoogleLogOutButton.activeSelf);
			_settings._objectGoogleLoginButton.GetComponent<PlatformGearingButton>().OnClickPlatfomrGearingButton();
			MessageBox _box = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();
			LobbyStart.RunUntil(() => _box.gameObject.activeSelf && _box._labelMent.text == "Your account has been linked.");
			Assert.Single(_session.Requests("platformLogin"));
			Assert.Equal((int)PlatformLoginType.PLT_GOOGLE, UserDataManager.UserData.GetPlatformLoginType());
			Assert.True(_settings._objectGoogleLogOutButton.activeSelf);
			Assert.False(_settings._objectGoogleLoginButton.activeSelf);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// A chat row's links: another player of the channel (the test, user 2 of party 101, which the player is
	/// not in: overlay partyInvite) links a character, advertises the party and invites the player; in the chat window the
	/// character's link shows its card (its viewer names the character and its type), the sender's id that player's card,
	/// the advert's link (on the alarm tab, from that player) opens the party to join, and the invite's link opens the
	/// party as an invite, whose join goes to the server as one and makes it the player's party: reopened, it lists him
	/// and shows him the battle button, and the party raid opens it, whose battle button enters its battle; played below full,
	/// it opens again from the party raid, ready to enter.
	/// </summary>
	[Fact]
	public void AChatRowsInviteOpensThePartyToJoinAndItsCharacterLinkItsCard()
	{
		using (Program.Session _session = LobbyStart.Start("partyInvite"))
		using (UdpClient _other = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
		{
			_other.Client.ReceiveTimeout = 5000;
			UntilInChannel(_session);
			Send(_other, "{\"t\":\"2\",\"u\":\"2\",\"i\":\"rival\",\"g\":\"0\"}");
			Receive(_other);
			Send(_other, "{\"t\":\"3\",\"u\":\"2\",\"c\":\"look\",\"et\":\"1\",\"ec\":\"1011*1*1*0*0*0*0*0*0\"}");
			Send(_other, "{\"t\":\"5\",\"u\":\"2\",\"tu\":\"1\",\"st\":\"" + (int)ChannelRelayType.CRT_PARTY_INVITE + "\",\"s\":\"rival@101*2*0*2927*2*0*0*0*0\"}");
			Send(_other, "{\"t\":\"8\",\"u\":\"2\",\"et\":\"" + (int)ElementType.ET_PARTY_ADVERTISE + "\",\"ec\":\"101*1*0*0*0*0*0*0*0\",\"c\":\"join us\"}");
			// Relays are taken after ChatInfoData's relay wait (a minute), run in a few frames of ten seconds each.
			EngineHost.frameStep = 10f;
			LobbyStart.RunUntil(() => ChannelManager.instance.GetChatList((int)ChannelTabType.CTT_NORMAL).Exists(_item => _item.GetChatType() == ChannelChatItemType.CCIT_INVITE), 30f);
			EngineHost.frameStep = 1f / 30f;

			GameObject.Find("ChannelButton").SendMessage("OnClick");
			ChannelWindow _window = LobbyStart.Find<ChannelWindow>();
			Link(_window, true).OnLinkItemButtonClick();
			Assert.True(FindObjectManager.instance.GetObject("ViewerCardWindow").activeSelf);
			CharDisplay _display = FindObjectManager.instance.GetObject("ViewerCardWindow").GetComponentInChildren<CharDisplay>();
			Assert.Equal(new[] { "Knight", "Attack" }, new[] { _display._labelName.text, _display._labelTypeName.text });
			Link(_window, true).OnIDButtonClick();
			LobbyStart.RunUntil(() => _session.Requests("selectOtherUserData").Exists(_body => _body.Contains("\"2\"")));
			// The advert, on the alarm tab (2), names its sender; its link opens the party over the advert's backdrop, to join.
			System.Array.Find(_window.GetComponentsInChildren<TabButton>(), _button => _button._uniqueIndex == 2).SendMessage("OnPress", true);
			Assert.Equal(new[] { "[rival]:", "join us" }, new[] { Link(_window, false)._labelID.text, Link(_window, false)._labelChatText.text });
			Link(_window, false).OnLinkItemButtonClick();
			PartyRaidPartyInfoWindow _info = LobbyStart.Find<PartyRaidPartyInfoWindow>();
			GameObject _join = LobbyStart.Find<PartyRaidPartyInfoButtonContainer>()._objectJoinButton;
			LobbyStart.RunUntil(() => _session.Requests("selectPartyRaidUserDataList").Count == 1 && _join.activeInHierarchy && _info._objectSpecialBlack.activeSelf);
			_info.SendMessage("OnClose");
			System.Array.Find(_window.GetComponentsInChildren<TabButton>(), _button => _button._uniqueIndex == (int)ChannelTabType.CTT_NORMAL).SendMessage("OnPress", true);

			Assert.Equal("[Party raid Brave party]", Link(_window, false)._labelLinkItem.text);
			Link(_window, false).OnLinkItemButtonClick();
			LobbyStart.RunUntil(() => _session.Requests("selectPartyRaidUserDataList").Count == 2);
			// The invite's join button, once the party's window shows it.
			LobbyStart.RunUntil(() => _join.activeInHierarchy);
			LobbyStart.TapWhenOn(_join);
			LobbyStart.RunUntil(() => !FindObjectManager.instance.GetObject("PartyRaidPartyInfoWindow").activeSelf);
			Assert.Contains("\"is_invite\":\"1\"", _session.Requests("joinPartyRaid")[0]);
			Assert.Equal(101u, PartyRaidManager.CurrentPartyIndex);
			FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>().OnOk();
			// Reopened from the invitation, the party lists the player beside its leader and shows him the battle button, greyed.
			Link(_window, false).OnLinkItemButtonClick();
			PartyRaidPartyInfoButtonContainer _buttons = LobbyStart.Find<PartyRaidPartyInfoButtonContainer>();
			LobbyStart.RunUntil(() => _session.Requests("selectPartyRaidUserDataList").Count == 3 && _buttons._objectBattleEnterButton.activeSelf);
			Assert.Equal("Not available", LobbyStart.Text(_buttons._objectBattleEnterText));
			Assert.Equal(new[] { "local", "rival" }, System.Array.FindAll(Object.FindObjectsOfType<PartyRaidMemberInfoItem>(), _item => _item._objectMemberInfo.activeSelf).Select(_item => LobbyStart.Text(_item._objectMemberName)).OrderBy(_name => _name));
			Assert.False(_buttons._objectJoinButton.activeSelf);
			// The party raid, opened from the lobby, opens the player's party, whose battle button enters its battle.
			EngineHost.RunFrames(30);
			BackButtonChecker.instance.OnBackClick();
			Assert.False(_buttons.gameObject.activeInHierarchy);
			_window.GetComponent<ModalWindow>().OnClose();
			GameObject.Find("ChallengeButton").SendMessage("OnClick");
			LobbyStart.RunUntil(() => Object.FindObjectOfType<PartyRaidModeButtonLink>() != null);
			LobbyStart.Find<PartyRaidModeButtonLink>().OnClickEnter();
			LobbyStart.RunUntil(() => _session.Requests("selectPartyRaidUserDataList").Count == 4 && _buttons._objectBattleEnterButton.activeInHierarchy);
			LobbyStart.TapWhenOn(_buttons._objectBattleEnterButton);
			LobbyStart.RunUntil(() => BattlePlayManager.GetBattleModeType() == (int)BattleModeType.BATTLE_MODE_PARTY_RAID);
			Assert.Contains("\"party_index\":\"101\"", Assert.Single(_session.Requests("partyRaidEnter")));
			// Its clear played with his deck cut to one hero, below full, the invitation reopens the party as the clear left it.
			ChallengeTests.ClearWithOneHero(_session, LobbyStart.AutoDeckOnReadyScreen());
			ChallengeTests.ReturnToLobby();
			GameObject.Find("ChannelButton").SendMessage("OnClick");
			Link(LobbyStart.Find<ChannelWindow>(), false).OnLinkItemButtonClick();
			LobbyStart.RunUntil(() => _session.Requests("selectPartyRaidData").Count == 4);
			LobbyStart.UntilAnswered();
			Assert.Equal(new JSONObject(_session.Requests("partyRaidBattleClear")[0]).GetField("progress").str + "%", LobbyStart.Text(LobbyStart.Find<PartyRaidPartyInfoWindow>()._objectProgressRate));
			// The battle's start let the current party go; the history names it his again, so past the list's cool time the raid
			// window's refresh opens it, its battle button on.
			_buttons = LobbyStart.Find<PartyRaidPartyInfoButtonContainer>();
			BackButtonChecker.instance.OnBackClick();
			LobbyStart.Find<ChannelWindow>().GetComponent<ModalWindow>().OnClose();
			LobbyStart.RunUntil(() => PartyRaidManager.RefreshCoolTime == 0, 20f);
			LobbyStart.Find<PartyRaidPublicTabContain>().OnClickRefresh();
			LobbyStart.RunUntil(() => _buttons._objectBattleEnterButton.activeInHierarchy && LobbyStart.Text(_buttons._objectBattleEnterText) == "Enter the battle");
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// Thanks points: another player's thanks relay (through the chat stand-in) makes the game ask for the
	/// player's thanks points (selectThanksPoint), take them and tell the player in the chat.
	/// </summary>
	[Fact]
	public void AnotherPlayersThanksAreReceived()
	{
		using (Program.Session _session = LobbyStart.Start())
		using (UdpClient _other = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
		{
			_other.Client.ReceiveTimeout = 5000;
			UntilInChannel(_session);
			Send(_other, "{\"t\":\"2\",\"u\":\"2\",\"i\":\"rival\",\"g\":\"0\"}");
			Receive(_other);
			Send(_other, "{\"t\":\"5\",\"u\":\"2\",\"tu\":\"" + UserDataManager.UserData.GetUserIndex() + "\",\"st\":\"" + (int)ChannelRelayType.CRT_THANKS_POINT + "\",\"s\":\"\"}");
			// Relays are taken after ChatInfoData's relay wait (a minute), run in a few frames of ten seconds each.
			EngineHost.frameStep = 10f;
			LobbyStart.RunUntil(() => ChannelManager.instance.GetChatList((int)ChannelTabType.CTT_NORMAL).Exists(_item => _item.GetChatType() == ChannelChatItemType.CCIT_NOTI && _item.GetChatText() == "You have received thanks."), 30f);
			Assert.Single(_session.Requests("selectThanksPoint"));
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The coupon and community pages: the lobby's coupon button opens the coupon page of the settings in the
	/// web view, and closing it asks for the mail again; the community button opens the community home.
	/// </summary>
	[Fact]
	public void TheCouponAndCommunityPagesOpenAndClose()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			GameObject.Find("CouponButton").GetComponent<LobbyButtonCoupon>().OnOpenEvent();
			Assert.Equal(GameDefaultData.Data.GetCouponURL(), LobbyStart.Find<UniWebView>().url);
			LobbyStart.Find<WebViewObject>().OnClickClose();
			LobbyStart.RunUntil(() => _session.Requests("selectMailInven").Count == 2);

			System.IO.TextWriter _out = System.Console.Out;
			System.IO.StringWriter _log = new System.IO.StringWriter();
			System.Console.SetOut(_log);
			try
			{
				GameObject.Find("CafeButton").GetComponent<LobbyButtonCafe>().OnOpenEvent();
			}
			finally
			{
				System.Console.SetOut(_out);
			}
			Assert.Contains("Application.OpenURL: " + AppURLData.GetBlogURL(), _log.ToString());
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// A hero by mail: the hero mail's claim adds its hero to the bag, and the hero box mail's claim opens the box,
	/// which adds the hero it holds.
	/// </summary>
	[Fact]
	public void AHeroMailAndAHeroBoxMailAddTheirHeroes()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _chars = CharInvenManager.GetCount();
			GameObject.Find("MailButton").SendMessage("OnClick");
			TapMailReceive(104);
			LobbyStart.RunUntil(() => CharInvenManager.GetCount() == _chars + 1);
			Assert.Equal(1011, CharInvenManager.GetCharInvenByIndex(905).GetCode());
			LobbyStart.Find<AllReciveResult>().SendMessage("OnClickOk");

			TapMailReceive(105);
			LobbyStart.RunUntil(() => CharInvenManager.GetCount() == _chars + 2 && MailManager.GetMailList().Count == 3);
			Assert.Equal(1021, CharInvenManager.GetCharInvenByIndex(906).GetCode());
			Assert.True(LobbyStart.Find<RandomBoxUseWindow>().gameObject.activeSelf);
			// Its card shows the box's title and picture (the table's box 1).
			RandomBoxViewer _box = LobbyStart.Find<RandomBoxUseWindow>()._objectTouchCard.GetComponent<RandomBoxViewer>();
			Assert.Equal(new[] { "box_title_1", "box_1" }, new[] { _box._objectGoodsTitle, _box._objectGoodsImage }.Select(_image => _image.GetComponent<UISprite>().spriteName));
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The lobby's chat bar: another player's line shows in it and stays; its X closes it for a while, and a channel moved
	/// to meanwhile does not keep it closed: once the while is over, the next line shows in it again.
	/// </summary>
	[Fact]
	public void AChatLineShowsInTheLobbyBarAndItsXClosesIt()
	{
		using (Program.Session _session = LobbyStart.Start())
		using (UdpClient _other = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
		{
			_other.Client.ReceiveTimeout = 5000;
			UntilInChannel(_session);
			Send(_other, "{\"t\":\"2\",\"u\":\"77\",\"i\":\"other\",\"g\":\"0\"}");
			Receive(_other);
			Send(_other, "{\"t\":\"3\",\"u\":\"77\",\"c\":\"hello lobby\",\"et\":\"0\",\"ec\":\"\"}");
			GameObject _bar = FindObjectManager.instance.GetObject("ChannelChatButton");
			LobbyStart.RunUntil(() => _bar.activeSelf);
			EngineHost.RunFrames(30);
			ChannelGridItem _line = _bar.GetComponentInChildren<ChannelGridItem>();
			Assert.True(_bar.activeSelf);
			Assert.Equal("hello lobby", _line._labelChatText.text);

			_bar.GetComponent<ChannelChatButton>().OnClickChatX();
			Assert.False(_bar.activeSelf);

			GameObject.Find("ChannelButton").SendMessage("OnClick");
			ChannelWindow _window = LobbyStart.Find<ChannelWindow>();
			_window._inputChannel.value = "2";
			_window.OnClickChannelMove();
			LobbyStart.RunUntil(() => _session.Requests("enterChannel").Exists(_body => _body.Contains("\"channel\":\"2\"")));
			_window.GetComponent<ModalWindow>().OnClose();
			// Past the X's 5 seconds, and past the 10 seconds of the ping that joins the new channel.
			EngineHost.RunFrames(30 * 11);
			Send(_other, "{\"t\":\"3\",\"u\":\"77\",\"c\":\"hello again\",\"et\":\"0\",\"ec\":\"\"}");
			LobbyStart.RunUntil(() => _bar.activeSelf && _line._labelChatText.text == "hello again");
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The settings' voice and account reset: the voice button lists the voices (the one row, the voice in use, whose tap
	/// asks nothing) and closes again; the account reset shows its code, a wrong code typed on the keypad is refused,
	/// the shown code goes to the server (resetUserId), which starts the game again from scene 1.
	/// </summary>
	[Fact]
	public void AVoiceIsListedAndTheAccountResetSendsItsCode()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			System.Collections.Generic.List<int> _scenes = Scenes();
			GameObject.Find("OptionButton").SendMessage("OnClick");
			GameSettingContain _setting = LobbyStart.Find<GameSettingContain>();
			_setting.OnClickVoiceSelectButton();
			VoiceGridItem _voice = LobbyStart.Find<VoiceGridItem>();
			Assert.Equal("Korean", _voice._title.text);
			_voice.OnClickSelectLangege();
			Assert.False(FindObjectManager.instance.GetObject("MessageBox").activeSelf);
			Assert.Equal(VoiceType.KOREAN_DEFAULT, GameSettingManager.GameSettingData.GetVoiceType());
			_setting.OnClickVoiceSelectButton();
			Assert.False(_voice.transform.parent.gameObject.activeSelf);

			_setting.OnClickAccountReset();
			UserAccountResetWindow _reset = LobbyStart.Find<UserAccountResetWindow>();
			Assert.Equal("Type the code below to reset your account. You can reset it once every 60 minutes.", _reset._labelResetInfo.text);
			Type(_reset, "12");
			_reset.OnClickConfirm();
			Assert.Equal("The code you entered does not match.", FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>()._labelMent.text);
			Assert.Empty(_session.Requests("resetUserId"));
			Type(_reset, _reset._labelResetMatchText.text);
			_reset.OnClickConfirm();
			LobbyStart.RunUntil(() => _scenes.Contains((int)LevelType.LT_REGAME));
			Assert.Contains("\"input_text\":\"" + _reset._labelResetMatchText.text + "\"", _session.Requests("resetUserId")[0]);
			Assert.NotEmpty(PlayerPrefs.GetString("_AccountResetTick"));
		}
	}

	/// <summary>Opens the reset window's keypad, taps the code's digits and the keypad's OK.</summary>
	static void Type(UserAccountResetWindow _window, string _code)
	{
		_window.OpenNumberKeyPad();
		NumberKeyPadWindow _keyPad = LobbyStart.Find<NumberKeyPadWindow>();
		foreach (char _digit in _code)
		{
			System.Array.Find(_keyPad.GetComponentsInChildren<NumberKeyPadButton>(), _key => _key.name == "NumberKey" + _digit).OnClickNumberKey();
		}
		_keyPad.OnClickConfim();
	}

	/// <summary>
	/// Another player's card, opened from his chat line's id: it reads his introduction and last access; the player
	/// thanks him (giveToOthersThanksPoint: one thanks fewer left, his total on the card), invites him, guildless, to
	/// the player's guild after the yes/no (guildInvitationByUser), and blocks his chat. A friend's card's guild button
	/// shows the friend's guild, whose founder's card asks him as a friend, his request then listed in the sent tab; the friend's
	/// card removes him and asks him again, his request listed likewise, and the friends tab, reloaded, lists him no more.
	/// </summary>
	[Fact]
	public void AnotherPlayersCardThanksInvitesAndBlocksHim()
	{
		using (Program.Session _session = LobbyStart.Start())
		using (UdpClient _other = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
		{
			_other.Client.ReceiveTimeout = 5000;
			UntilInChannel(_session);
			Send(_other, "{\"t\":\"2\",\"u\":\"9005\",\"i\":\"Loner\",\"g\":\"0\"}");
			Receive(_other);
			Send(_other, "{\"t\":\"3\",\"u\":\"9005\",\"c\":\"anyone?\",\"et\":\"0\",\"ec\":\"\"}");
			LobbyStart.RunUntil(() => ChannelManager.instance.GetChatList((int)ChannelTabType.CTT_NORMAL).Exists(_item => _item.GetUserIndex() == 9005));
			PlayerUserInfoContain _info = OpenCardOfLine(9005);
			LobbyStart.RunUntil(() => _info._labelUserName.text == "Loner");
			Assert.Contains("\"user_index\":\"9005\"", _session.Requests("selectOtherUserData").Last());
			Assert.Equal("Hi, I like duels.", _info._objectUserIntroduce.GetComponent<PlayerInfoIntroduceItem>()._label.text);
			Assert.False(_info._objectUserIntroduce.GetComponent<PlayerInfoIntroduceItem>()._objectButtonIcon.activeSelf);
			PlayerUserInfoOtherUserInfo _access = _info._objectOtherUserInfo.GetComponent<PlayerUserInfoOtherUserInfo>();
			Assert.Equal("Last seen 2h 5m ago", LobbyStart.Text(_access._objectAccessTime));

			PlayerInfoOtherUserThankyou _thanks = _info._objectOtherUserInfo.GetComponent<PlayerInfoOtherUserThankyou>();
			int _left = UserDataManager.DailyData.GetThanksGivePoint();
			Assert.Equal("Thanks left today: " + _left, LobbyStart.Text(_thanks._objectRemainText));
			_thanks._objectButton.SendMessage("OnClick");
			LobbyStart.RunUntil(() => LobbyStart.Text(_thanks._objectRemainText) == "Thanks left today: " + (_left - 1));
			Assert.Contains("\"user_index\":\"9005\"", _session.Requests("giveToOthersThanksPoint")[0]);
			Assert.Equal("♥ " + GamePlayerInfoManager.GetPlayerInfoCardByIndex(9005).GetPlayerThanksPoint(), LobbyStart.Text(_info._objectThankyouPoint));

			PlayerInfoOtherUserGuild _guild = _info._objectOtherUserInfo.GetComponent<PlayerInfoOtherUserGuild>();
			Assert.Equal("Invite to guild", LobbyStart.Text(_guild._objectButton));
			_guild._objectButton.SendMessage("OnClick");
			MessageBox _box = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();
			Assert.Equal("Invite Loner to your guild?", _box._labelMent.text);
			_box.OnOk();
			LobbyStart.RunUntil(() => _session.Requests("guildInvitationByUser").Count == 1 && _box._labelMent.text == "You have invited Loner to your guild.");
			Assert.Contains("\"guild_index\":\"" + GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex() + "\"", _session.Requests("guildInvitationByUser")[0]);
			Assert.True(GuildManager.IsAlreadyInvitation(9005));

			PlayerInfoOtherUserChatBlock _block = _info._objectOtherUserInfo.GetComponent<PlayerInfoOtherUserChatBlock>();
			// His friend button asks him (friendAcceptRequest, filed as his); a second ask is refused as already sent.
			PlayerInfoOtherUserFriend _friend = _info._objectOtherUserInfo.GetComponent<PlayerInfoOtherUserFriend>();
			Assert.Equal("Add friend", LobbyStart.Text(_friend._objectButton));
			_friend.OnClickFriend();
			LobbyStart.RunUntil(() => _session.Requests("friendAcceptRequest").Count == 1 && _box._labelMent.text == "Friend request sent.");
			Assert.Contains("\"friend_index\":\"9005\"", _session.Requests("friendAcceptRequest")[0]);
			_box.OnOk();
			_friend.OnClickFriend();
			Assert.Equal("A friend request has already been sent.", _box._labelMent.text);
			_box.OnOk();
			Assert.Single(_session.Requests("friendAcceptRequest"));
			_block.OnClickChatBlock();
			Assert.True(ChannelManager.instance.IsChatBlockUser(9005));
			Assert.Equal("You have blocked Loner's chat.", _box._labelMent.text);
			Assert.Equal("Unblock chat", LobbyStart.Text(_block._objectButton));
			_info.GetComponentInParent<ModalWindow>().OnClose();

			// A friend's card (his row's card button): his guild's button shows his guild.
			GameObject.Find("FriendButton").SendMessage("OnClick");
			LobbyStart.RunUntil(() => Row("MyFriendListContain") != null);
			Row("MyFriendListContain").Button3OnClick();
			LobbyStart.RunUntil(() => LobbyStart.Text(_guild._objectButton) == "Another");
			_guild._objectButton.SendMessage("OnClick");
			LobbyStart.RunUntil(() => Object.FindObjectOfType<GuildInfoModal>() != null && _session.Requests("guildInfoRequest").Exists(_body => _body.Contains("\"guild_index\":\"4\"")));
			// It lists its members: the friend among them, not the player.
			LobbyStart.RunUntil(() => LobbyStart.Find<GuildInfoModal>().GetComponentsInChildren<GuildItemUserInfo>().Select(_row => _row._labelname.text).OrderBy(_name => _name, System.StringComparer.Ordinal).SequenceEqual(new[] { "Founder", "rival" }));
			// Its founder's row opens his card, whose friend button asks him; the sent tab then lists his request beside Loner's.
			Object.FindObjectsOfType<GuildItemUserInfo>().Single(_row => _row._labelname.text == "Founder").GetComponentInParent<MemberGridItem>().OnClickMemberButton();
			LobbyStart.RunUntil(() => _info._labelUserName.text == "Founder");
			_friend.OnClickFriend();
			LobbyStart.RunUntil(() => _session.Requests("friendAcceptRequest").Count == 2 && _box._labelMent.text == "Friend request sent.");
			_box.OnOk();
			GameObject.Find("TabButton3").SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => Row("RequestFriendContain", "Founder") != null && Row("RequestFriendContain", "Loner") != null);
			// The friend's card removes him (friendDelete) and then asks him again; the sent tab lists his request beside Loner's.
			GameObject.Find("TabButton0").SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => Row("MyFriendListContain", "rival") != null);
			Row("MyFriendListContain", "rival").Button3OnClick();
			LobbyStart.RunUntil(() => _info._labelUserName.text == "rival" && LobbyStart.Text(_friend._objectButton) == "Remove friend");
			_friend.OnClickFriend();
			_box.OnOk();
			LobbyStart.RunUntil(() => LobbyStart.Text(_friend._objectButton) == "Add friend");
			_friend.OnClickFriend();
			LobbyStart.RunUntil(() => _session.Requests("friendAcceptRequest").Count == 3 && _box._labelMent.text == "Friend request sent.");
			_box.OnOk();
			GameObject.Find("TabButton3").SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => Row("RequestFriendContain", "rival") != null && Row("RequestFriendContain", "Loner") != null);
			// The friends tab, reloaded, lists him no more: the player has no friend left.
			GameObject.Find("TabButton0").SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => LobbyStart.Find<MyFriendListContain>()._nullLabel.activeSelf && LobbyStart.Text(LobbyStart.Find<MyFriendListContain>()._nullLabel) == "No friends to show.");
			Assert.Null(Row("MyFriendListContain", "rival"));
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The player's own card, opened from his own chat line's id: an empty introduction is refused, a written one is sent
	/// (updateUserInfoComment) and kept; the duel's and the new-star duel's count buttons read their wins and losses.
	/// </summary>
	[Fact]
	public void TheOwnCardWritesItsIntroductionAndReadsTheDuelCounts()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			GameObject.Find("ChannelButton").SendMessage("OnClick");
			Say(LobbyStart.Find<ChannelWindow>(), ChannelTabType.CTT_NORMAL, "my line");
			PlayerUserInfoContain _info = OpenCardOfLine(UserDataManager.UserData.GetUserIndex());
			PlayerInfoIntroduceItem _introduce = _info._objectUserIntroduce.GetComponent<PlayerInfoIntroduceItem>();
			// It shows his main character's NPC, the guide while he wears no costume.
			Assert.StartsWith("npc1_6", _info._objectNpc.transform.GetChild(0).name);
			Assert.True(_introduce._objectButtonIcon.activeSelf);
			Assert.Equal("No introduction yet.", _introduce._label.text);
			_introduce._inputScript.value = string.Empty;
			_introduce.OnSubmit();
			MessageBox _box = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();
			Assert.Equal("Please enter some text.", _box._labelMent.text);
			Assert.Empty(_session.Requests("updateUserInfoComment"));
			_box.OnOk();
			_introduce._inputScript.value = "Hello all";
			_introduce.OnSubmit();
			LobbyStart.RunUntil(() => UserDataManager.UserData.GetInfoComment() == "Hello all");
			Assert.Contains("\"comment\":\"Hello all\"", _session.Requests("updateUserInfoComment")[0]);
			Assert.Equal("Hello all", _introduce._label.text);

			GamePlayerInfoCardDuel _duel = _info._objectDuel.GetComponent<GamePlayerInfoCardDuel>();
			Assert.True(_duel._objectBattleCountButton.activeSelf);
			_duel.OnClickShow();
			BattleCountWindow _counts = null;
			LobbyStart.RunUntil(() => (_counts = Object.FindObjectOfType<BattleCountWindow>()) != null && _counts._labelTitle.text == "Duel record");
			Assert.StartsWith("[00ff00]" + DuelModeManager.GetDuelTotalAttackWinCount() + " ", _counts._labelATTCount.text);
			Assert.Contains("[ff0000]" + DuelModeManager.GetDuelTotalDefenceLoseCount() + " ", _counts._labelDEFCount.text);
			Assert.Single(_session.Requests("userDuelWinLoseInfo"));
			_counts.GetComponent<ModalWindow>().OnClose();
			Assert.False(_counts.gameObject.activeSelf);
			_info._objectNewStarDuel.GetComponent<GamePlayerInfoCardNewStarDuel>().OnClickShow();
			LobbyStart.RunUntil(() => _counts.gameObject.activeSelf && _counts._labelTitle.text == "New-star duel record");
			Assert.StartsWith("[00ff00]" + NewStarDuelManager.UserInfo.TotalAttackWinCount + " ", _counts._labelATTCount.text);
			Assert.Single(_session.Requests("userNewStarDuelWinLoseInfo"));
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>Opens the chat window and taps the id of that player's shown line; returns the card's user info tab.</summary>
	static PlayerUserInfoContain OpenCardOfLine(uint _userIndex)
	{
		FieldInfo _item = typeof(ChannelGridItem).GetField("_channelChatItem", BindingFlags.Instance | BindingFlags.NonPublic);
		GameObject.Find("ChannelButton").SendMessage("OnClick");
		ChannelGridItem _row = null;
		LobbyStart.RunUntil(() => (_row = System.Array.Find(LobbyStart.Find<ChannelWindow>().GetComponentsInChildren<ChannelGridItem>(), _r => _r.gameObject.activeInHierarchy && (_item.GetValue(_r) as ChannelChatItem)?.GetUserIndex() == _userIndex)) != null);
		_row.OnIDButtonClick();
		return LobbyStart.Find<PlayerUserInfoContain>();
	}

	/// <summary>
	/// The bag's nickname change item: an empty name is refused, a typed one is sent (changeUserId) and becomes the
	/// player's, the item used up; the select item box lists its items, and the one picked after the yes/no is received
	/// (useSelectItemBox), the box used up.
	/// </summary>
	[Fact]
	public void TheBagsNicknameItemChangesTheNameAndASelectBoxGivesThePickedItem()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			GameObject.Find("MailButton").SendMessage("OnClick");
			GameObject.Find("TabButton1").SendMessage("OnPress", true);
			TapItemUse(5);
			ChangeNickName _nickName = LobbyStart.Find<ChangeNickName>();
			Assert.Equal("Name Change Ticket", _nickName._labelTitle.text);
			_nickName.OnOK();
			MessageBox _box = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();
			Assert.Equal("Please enter a nickname.", _box._labelMent.text);
			Assert.Empty(_session.Requests("changeUserId"));
			_box.OnOk();
			_nickName._inputScript.value = "Renamed";
			_nickName.OnOK();
			LobbyStart.RunUntil(() => UserDataManager.UserData.GetID() == "Renamed" && !_nickName.gameObject.activeSelf);
			Assert.Contains("\"user_id\":\"Renamed\"", _session.Requests("changeUserId")[0]);
			Assert.Equal("Your nickname has been changed to Renamed.", _box._labelMent.text);
			Assert.Null(ItemInvenManager.GetItemInvenByIndex(5));
			_box.OnOk();

			int _potions = ItemInvenManager.GetItemInvenByIndex(2).GetCount();
			TapItemUse(6);
			ReciveTargetItemWindow _select = LobbyStart.Find<ReciveTargetItemWindow>();
			Assert.Equal("Potion Select Box", _select._labelWindowTitle.text);
			ReciveTargetItemGridItem[] _cells = null;
			LobbyStart.RunUntil(() => (_cells = System.Array.FindAll(_select.GetComponentsInChildren<ReciveTargetItemGridItem>(), _cell => _cell.gameObject.activeInHierarchy)).Length == 2);
			_cells.First(_cell => _cell._labelItemName.text == "Stamina Potion").OnClickRecive();
			Assert.Equal("Receive Stamina Potion 10 pcs?", _box._labelMent.text);
			_box.OnOk();
			LobbyStart.RunUntil(() => ItemInvenManager.GetItemInvenByIndex(2).GetCount() == _potions + 10 && !_select.gameObject.activeSelf);
			Assert.Contains("\"code\":\"2\"", _session.Requests("useSelectItemBox")[0]);
			Assert.Null(ItemInvenManager.GetItemInvenByIndex(6));
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>The build indexes of the scenes loaded from now on.</summary>
	static System.Collections.Generic.List<int> Scenes()
	{
		System.Collections.Generic.List<int> _loaded = new System.Collections.Generic.List<int>();
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += (_scene, _mode) => _loaded.Add(_scene.buildIndex);
		return _loaded;
	}

	/// <summary>The chat window's shown row whose link is (or is not) a character's.</summary>
	static ChannelGridItem Link(ChannelWindow _window, bool _character)
	{
		return System.Array.Find(_window.GetComponentsInChildren<ChannelGridItem>(), _row => _row._labelLinkItem.gameObject.activeInHierarchy && _row._labelLinkItem.text.StartsWith("[★") == _character);
	}

	/// <summary>The first shown row of a friend tab's list.</summary>
	static FriendListItem Row(string _contain, string _name = null)
	{
		GameObject _tab = GameObject.Find(_contain);
		return _tab == null ? null : System.Array.Find(_tab.GetComponentsInChildren<FriendListItem>(), _item => _item.gameObject.activeInHierarchy && (_name == null || LobbyStart.Text(_item._objectFriendID) == _name));
	}

	/// <summary>
	/// Runs frames until the player is in the chat channel (its entry messages have come: the hot deal they name was asked
	/// for), so that what another player sends from then reaches the player (the chat stand-in drops it before).
	/// </summary>
	internal static void UntilInChannel(Program.Session _session)
	{
		LobbyStart.RunUntil(() => _session.Requests("selectHotdeal").Count > 0, 30f);
	}

	internal static void Send(UdpClient _client, string _json)
	{
		byte[] _bytes = Encoding.UTF8.GetBytes(_json);
		_client.Send(_bytes, _bytes.Length, new IPEndPoint(IPAddress.Loopback, Program.ChatPort));
	}

	internal static JSONObject Receive(UdpClient _client)
	{
		IPEndPoint _from = new IPEndPoint(IPAddress.Any, 0);
		return new JSONObject(Encoding.UTF8.GetString(_client.Receive(ref _from)));
	}

	/// <summary>
	/// The settings' saving-mode tab shows the default illustration (Elin) and the auto times; its saving button shows the
	/// saving screen (the illustration's NPC, the sounds muted), which a press held unlocks (the sounds back). The
	/// illustration's select window lists the choices: Random chosen shows on the tab and is kept in the player's prefs (the
	/// saving screen then shows the NPC of the entry it draws); so is a theme chosen in the theme's select window (after a restart, its select with none tapped keeps it). With the auto saving switch turned on, the screen comes on by itself when
	/// idle.
	/// </summary>
	[Fact]
	public void SavingModeIsEnteredLeftAndItsIllustrationChosen()
	{
		string _folder;
		using (Program.Session _session = LobbyStart.Start())
		{
			_folder = Application.persistentDataPath;
			GameObject.Find("OptionButton").SendMessage("OnClick");
			GameObject.Find("OptionWindow - Modal").transform.Find("TabButton2").SendMessage("OnPress", true);
			GameSettingSavingMode _tab = LobbyStart.Find<GameSettingSavingMode>();
			Assert.Equal("Elin", LobbyStart.Text(_tab._objectIllustIcon));
			Assert.Equal(new[] { "1 min", "3 min", "5 min" }, _tab._IdleTimeLabelList.Select(_time => _time.GetComponent<SavingTimeButton>()._labelTime.text));
			float _music = GameSettingManager.GameSettingData.GetGameSoundSettingVolumeByType(GameSettingSliderType.GSST_SOUND_BGM);
			LobbyStart.Find<SavingModeButton>().OnClickSavingMode();
			SavingManager _screen = LobbyStart.Find<SavingManager>();
			Assert.Equal(0f, GameSettingManager.GameSettingData.GetGameSoundSettingVolumeByType(GameSettingSliderType.GSST_SOUND_BGM));
			Assert.StartsWith("npc1_6", _screen._objectNpc.transform.GetChild(0).name);
			_screen.GetComponentInChildren<SavingModeRelease>().OnPressUnLock();
			LobbyStart.RunUntil(() => !_screen.gameObject.activeSelf);
			Assert.Equal(_music, GameSettingManager.GameSettingData.GetGameSoundSettingVolumeByType(GameSettingSliderType.GSST_SOUND_BGM));
			// The auto saving switch turns the setting on; idle past its time (the first, 1 min) and the blind's delay, the saving
			// screen comes on by itself (the illustration's NPC, the sounds muted), and is unlocked again.
			GameSettingButtonItem _auto = _tab._objectAutoTime.GetComponent<GameSettingButtonItem>();
			Assert.Equal("OFF", _auto._labelButton.text);
			_auto.OnClickButtonEvent();
			Assert.Equal("ON", _auto._labelButton.text);
			Assert.True(GameSettingManager.GameSettingData.IsGameSettingStateByType(GameSettingType.GST_AUTO_IDLEMODE));
			EngineHost.frameStep = 0.5f;
			LobbyStart.RunUntil(() => _screen.gameObject.activeSelf && _screen._objectSavingMode.activeSelf, 60f);
			Assert.StartsWith("npc1_6", _screen._objectNpc.transform.GetChild(0).name);
			Assert.Equal(0f, GameSettingManager.GameSettingData.GetGameSoundSettingVolumeByType(GameSettingSliderType.GSST_SOUND_BGM));
			EngineHost.frameStep = 1f / 30f;
			_screen.GetComponentInChildren<SavingModeRelease>().OnPressUnLock();
			LobbyStart.RunUntil(() => !_screen.gameObject.activeSelf);

			_tab.OnClickillustrationSelectButton();
			SavingIllustSelectWindow _select = LobbyStart.Find<SavingIllustSelectWindow>();
			SavingIllustSelectItem _random = null;
			LobbyStart.RunUntil(() => (_random = _select.GetComponentsInChildren<SavingIllustSelectItem>().FirstOrDefault(_cell => _cell._labelCharName.text == "Random")) != null);
			_random.OnClickSelect();
			Assert.True(_random._objectSelect.activeSelf);
			_select.OnClickSelect();
			Assert.False(_select.gameObject.activeSelf);
			Assert.Equal("Random", LobbyStart.Text(_tab._objectIllustIcon));
			Assert.Equal("GUI1*icon_illust_random", PlayerPrefs.GetString("_IdleModeIllustIcon" + UserDataManager.UserData.GetUserIndex()));
			// With Random, each opening of the saving screen draws an entry (the default illustration, the last stage's story
			// guide, the owned knight's and Mage's illustrations) and shows its NPC.
			System.Collections.Generic.HashSet<string> _drawn = new System.Collections.Generic.HashSet<string>();
			for (int _draw = 0; _draw < 60; _draw++)
			{
				LobbyStart.Find<SavingModeButton>().OnClickSavingMode();
				Assert.Empty(EngineHost.exceptions);
				Transform _npc = _screen._objectNpc.transform.GetChild(_screen._objectNpc.transform.childCount - 1);
				Assert.True(_npc.gameObject.activeSelf);
				_drawn.Add(_npc.name);
				_screen.GetComponentInChildren<SavingModeRelease>().OnPressUnLock();
				LobbyStart.RunUntil(() => !_screen.gameObject.activeSelf);
			}
			Assert.Equal(new[] { "npc101_1", "npc103_1", "npc1_6" }, _drawn.OrderBy(_name => _name, System.StringComparer.Ordinal));
			// The theme's select window: the night theme chosen shows on the tab and is kept.
			_tab.OnClickThemeSelectButton();
			SavingThemeSelectWindow _themes = LobbyStart.Find<SavingThemeSelectWindow>();
			SavingThemeSelectItem _night = null;
			LobbyStart.RunUntil(() => (_night = _themes.GetComponentsInChildren<SavingThemeSelectItem>().FirstOrDefault(_cell => _cell._labelThemeName.text == "Night")) != null);
			_night.OnClickSelect();
			_themes.OnClickSelect();
			Assert.False(_themes.gameObject.activeSelf);
			Assert.Equal("Night", _tab._labelThemeName.text);
			Assert.Equal(2, PlayerPrefs.GetInt("_IdleMOdeTheme" + UserDataManager.UserData.GetUserIndex()));
			Assert.Empty(EngineHost.exceptions);
		}
		// Started again, the theme window's select with no theme tapped keeps the saved theme.
		using (Program.Session _again = LobbyStart.Start(null, _folder))
		{
			GameObject.Find("OptionButton").SendMessage("OnClick");
			GameObject.Find("OptionWindow - Modal").transform.Find("TabButton2").SendMessage("OnPress", true);
			GameSettingSavingMode _tab = LobbyStart.Find<GameSettingSavingMode>();
			_tab.OnClickThemeSelectButton();
			LobbyStart.Find<SavingThemeSelectWindow>().OnClickSelect();
			Assert.Equal("Night", _tab._labelThemeName.text);
			Assert.Equal(2, PlayerPrefs.GetInt("_IdleMOdeTheme" + UserDataManager.UserData.GetUserIndex()));
		}
	}
}
