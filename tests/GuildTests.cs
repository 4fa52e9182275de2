using System.Linq;
using System.Net;
using System.Net.Sockets;
using Host;
using UnityEngine;
using Xunit;

/// <summary>The guild, guild war and territory jobs, each from the lobby the host reaches.</summary>
public class GuildTests
{
	/// <summary>Scene 7's ready window: after its first second (real time), the auto deck through its tip's OK, then start; the battle in longer frame steps until the end request went (the guild war asks first: its message box's OK).</summary>
	static void PlayBattle(Program.Session _session, string _endEndpoint)
	{
		BattleReadyExtendWindow _ready = LobbyStart.AutoDeckOnReadyScreen();
		Assert.NotEqual(0, BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true));
		_ready.OnMainButtonsByStartClick();
		if (BattlePlayManager.IsGuildWar())
			_ready._objectMsgBox.GetComponent<MessageBox>().OnOk();
		LobbyStart.RunUntil(() => _session.Requests(_endEndpoint).Count > 0, 60f);
	}
	/// <summary>The result window's OK, then the lobby scene once loaded.</summary>
	static void ReturnToLobby()
	{
		LobbyStart.RunUntil(() => Object.FindObjectOfType<ResultWindow>() != null, 30f);
		EngineHost.RunFrames(30);
		LobbyStart.Find<ResultWindow>().OnClickOk();
		LobbyStart.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int)LevelType.LT_LOBBY && !LoadingManager.IsNotChangeLevel(), 30f);
		EngineHost.RunFrames(10);
	}
	static GameObject Named(string _name)
	{
		GameObject _object = FindObjectManager.instance.GetObject(_name);
		Assert.NotNull(_object);
		return _object;
	}

	/// <summary>The lobby's PVP button, as a tap sends it; the PVP menu holds the guild war and territory links.</summary>
	static void OpenPvpMenu()
	{
		GameObject.Find("PVPButton").SendMessage("OnClick");
		LobbyStart.RunUntil(() => Object.FindObjectOfType<GuildBattleButtonLink>() != null);
	}

	[Fact]
	public void GuildHomeOpensWithItsMembersTakesTheAttendanceRewardSavesOnCloseLevelsUpAndShowsTheBoardsPost()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _memberLists = _session.Requests("guildMemberList").Count;
			LobbyStart.Find<LobbyButtonGuild>().SendMessage("OnClick");
			MyGuild _my = null;
			LobbyStart.RunUntil(() => (_my = Object.FindObjectOfType<MyGuild>()) != null);
			Assert.True(_session.Requests("guildMemberList").Count > _memberLists);
			Assert.Equal(GuildMemberPosition.GMP_MASTER, GuildManager.GetMyGuildHomeInfo().GetMemberByIndex(1).GetMemberType());
			LobbyStart.RunUntil(() => Object.FindObjectsOfType<MemberGridItem>().Length == 2);
			// The master's join-type switch shows the guild's free joining; its tap asks for joining by approval, which the reply makes
			// the guild's.
			GameObject _admission = _my._objectGuildButtons.GetComponent<GuildButtons>()._objectAdmissionTypeButton;
			Assert.Equal("button_on", _admission.GetComponentInChildren<UISprite>().spriteName);
			LobbyStart.TapWhenOn(_admission);
			LobbyStart.RunUntil(() => GuildManager.GetMyGuildHomeInfo().GetAdmissionType() == GuildAdmissionType.Acceptance);
			Assert.Contains("\"guild_type\":\"1\"", _session.Requests("guildTypeChange").Single());
			Assert.Equal("button_off", _admission.GetComponentInChildren<UISprite>().spriteName);
			// Its exp line: the guild's exp and the level's need (100 + level squared), coloured.
			Assert.Equal("[FFFFFFFF]Guild EXP 150/[-][A9A9A9FF]101[-]", LobbyStart.Text(_my._objectGuildBaseInfoView.GetComponent<GuildBaseInfoView>()._objectExp));
			GuildItemUserInfo[] _rows = Object.FindObjectsOfType<GuildItemUserInfo>();
			Assert.Equal(new[] { "Member", "local" }, _rows.Select(_row => _row._labelname.text).OrderBy(_name => _name, System.StringComparer.Ordinal));
			Assert.Equal("Master", _rows.Single(_row => _row._labelname.text == "local")._labelMemberType.text);
			// A member's button shows his card and the player's own row's checks him in: each reads so.
			Assert.Equal(new[] { "Info", "Check in" }, new[] { "Member", "local" }.Select(_name => LobbyStart.Text(_rows.Single(_row => _row._labelname.text == _name).GetComponentInParent<MemberGridItem>()._objectButton)));
			int _cards = _session.Requests("selectOtherUserData").Count;
			_rows.Single(_row => _row._labelname.text == "Member").GetComponentInParent<MemberGridItem>().OnClickMemberButton();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<PlayerInfoCardWindow>() != null && _session.Requests("selectOtherUserData").Count > _cards);
			Assert.Contains("\"user_index\":\"7\"", _session.Requests("selectOtherUserData").Last());
			LobbyStart.Find<PlayerInfoCardWindow>().GetComponent<ModalWindow>().OnClose();

			int _gold = UserDataManager.UserData.GetGold();
			// The attendance's receive button (on: checked in today, not yet taken) takes the reward, then takes no tap.
			GameObject _receive = _my._objectAttendanceInfo.GetComponent<GuildAttendanceInfo>()._objectReciveButton;
			LobbyStart.TapWhenOn(_receive);
			LobbyStart.RunUntil(() => _session.Requests("guildTodayReward").Count == 1 && GuildManager.GetMyGuildHomeInfo().GetMemberByIndex(1).GetRewardDay() == "2026-01-01");
			Assert.Equal(_gold + 100, UserDataManager.UserData.GetGold());
			LobbyStart.RunUntil(() => !_receive.GetComponent<Collider>().enabled);

			_my._inputScriptIntroduct.value = "Hello all";
			_my.OnChangeIntroduct();
			// The master's close with unsaved info asks first; its OK saves.
			Named("GuildWindow - Modal").GetComponent<GuildWindow>().OnClose();
			MessageBox _ask = LobbyStart.Find<MessageBox>();
			Assert.Equal("The guild information has changed. Save it?", _ask._labelMent.text);
			_ask.OnOk();
			LobbyStart.RunUntil(() => GuildManager.GetMyGuildHomeInfo().GetIntroduction() == "Hello all" && !GuildManager.IsChangeGuildInfo());
			Assert.Contains("\"guild_info\":\"Hello all\"", _session.Requests("guildInfoChange").Single());

			// The level-up posts its notice (the saved introduction's own notice may still be on its way).
			string _levelUpPost = "\"content\":\"" + (int)BoardWriteSystemMentType.LEVELUP + "\"";
			LobbyStart.TapWhenOn(_my._objectGuildButtons.GetComponent<GuildButtons>()._objectGuildLevelUp);
			LobbyStart.RunUntil(() => GuildManager.GetMyGuildHomeInfo().GetLevel() == 2);
			LobbyStart.RunUntil(() => _session.Requests("writeBoard").Count(_body => _body.Contains(_levelUpPost)) == 1);

			Named("GuildWindow - Modal").GetComponent<GuildWindow>()._objectGuildPostButton.GetComponent<GuildPostButton>().OnClickButton();
			LobbyStart.RunUntil(() => _session.Requests("selectBoardSwipe").Count == 1 && GuildPostsManager.GetOwnerGuildBoardLastIndex() == 1);
			LobbyStart.RunUntil(() => Object.FindObjectsOfType<GuildBoardMyItem>().Any(_post => _post._label.text == "Hello"));
			Assert.Equal("Just now", Object.FindObjectsOfType<GuildBoardMyItem>().First(_post => _post._label.text == "Hello")._labelWriteSec.text);
			// Another member's post: the tap on his nickname opens his player card.
			GuildBoardOtherItem _other = null;
			LobbyStart.RunUntil(() => (_other = Object.FindObjectsOfType<GuildBoardOtherItem>().FirstOrDefault(_post => _post._label.text == "Hi there")) != null);
			Assert.Null(Object.FindObjectOfType<PlayerInfoCardWindow>());
			_other.GetComponentInParent<GuildBoardGridItem>().OnClickNickName();
			PlayerUserInfoContain _card = null;
			LobbyStart.RunUntil(() => (_card = Object.FindObjectOfType<PlayerUserInfoContain>()) != null && _card._labelUserName.text != "");
			Assert.Equal(_other._labelUserName.text, "[" + _card._labelUserName.text + "]");
			LobbyStart.Find<PlayerInfoCardWindow>().GetComponent<ModalWindow>().OnClose();
			// A new post (writeBoard: a number no other post has) joins the board's posts beside the other member's, which still shows
			// (the list keeps its last read place: the new post is further down).
			GuildBoardWindow _board = LobbyStart.Find<GuildBoardWindow>();
			_board._inputScript.value = "Good luck";
			_board.OnSubmit();
			GuildPostsListData _posts = (GuildPostsListData)typeof(GuildBoardWindow).GetField("_reviewPostsData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(_board);
			LobbyStart.RunUntil(() => _posts.GetReviewPostsBasicList().Count == 3);
			Assert.Equal(new[] { "Good luck", "Hi there", "Hello" }, _posts.GetReviewPostsBasicList().Select(_post => _post.GetDocument()));
			EngineHost.RunFrames(5);
			Assert.Contains(Object.FindObjectsOfType<GuildBoardOtherItem>(), _post => _post._label.text == "Hi there");
			_board.OnClose();
			Named("GuildWindow - Modal").GetComponent<GuildWindow>().OnClose();
			Assert.Null(Object.FindObjectOfType<GuildWindow>());
			// Reopened, My guild shows the join type set (by approval); the guild war rank tab's own row reads guild 1's rank and points.
			int _infos = _session.Requests("ownerGuildInfo").Count;
			LobbyStart.Find<LobbyButtonGuild>().SendMessage("OnClick");
			LobbyStart.RunUntil(() => Object.FindObjectOfType<MyGuild>() != null && _session.Requests("ownerGuildInfo").Count > _infos);
			Assert.Equal("button_off", _admission.GetComponentInChildren<UISprite>().spriteName);
			PressGuildTab(3);
			SmallGuildRankingContain _ranking = null;
			LobbyStart.RunUntil(() => (_ranking = Object.FindObjectOfType<SmallGuildRankingContain>()) != null && _ranking._objectMyGuildItem.activeSelf);
			SmallGuildRankingGridListItem _own = _ranking._objectMyGuildItem.GetComponent<SmallGuildRankingGridListItem>();
			Assert.Equal(new[] { "1", "Guild", "1200" }, new[] { _own._labelRank.text, _own._labelName.text, _own._labelPoint.text });
		}
	}

	/// <summary>The lobby's guild button; a player without a guild sees the new guild panel.</summary>
	static NewGuild OpenNewGuild()
	{
		LobbyStart.Find<LobbyButtonGuild>().SendMessage("OnClick");
		NewGuild _new = null;
		LobbyStart.RunUntil(() => (_new = Object.FindObjectOfType<NewGuild>()) != null);
		Assert.False(GuildManager.IsGuild());
		Assert.Equal("Join a guild", Named("GuildWindow - Modal").GetComponent<GuildWindow>()._labelMainTapTitle.text);
		return _new;
	}

	static void PressGuildTab(int _index)
	{
		Named("GuildWindow - Modal").GetComponentsInChildren<GuildTabbutton>().Single(_tab => _tab._uniqueIndex == _index).SendMessage("OnPress", true);
	}

	/// <summary>The guild window's close, then the lobby's guild button once more: My guild shows the guild held again; its view's name.</summary>
	static string ReopenGuildWindow(Program.Session _session)
	{
		Named("GuildWindow - Modal").GetComponent<GuildWindow>().OnClose();
		int _infos = _session.Requests("ownerGuildInfo").Count;
		LobbyStart.Find<LobbyButtonGuild>().SendMessage("OnClick");
		LobbyStart.RunUntil(() => _session.Requests("ownerGuildInfo").Count > _infos && (Object.FindObjectOfType<MyGuild>() != null || Object.FindObjectOfType<NewGuild>() != null));
		LobbyStart.UntilAnswered();
		Assert.Equal("My guild", Named("GuildWindow - Modal").GetComponent<GuildWindow>()._labelMainTapTitle.text);
		return LobbyStart.Find<GuildBaseInfoView>()._labelName.text;
	}

	/// <summary>
	/// Without a guild, a found guild's row opens its info and the player joins it; the player's next chat ping tells the
	/// chat the joined guild, so a guild line reaches that guild's member and not a guildless player, whose first line is
	/// the channel line.
	/// </summary>
	[Fact]
	public void WithoutAGuildAFoundGuildsRowOpensItsInfoAndThePlayerJoins()
	{
		using (Program.Session _session = LobbyStart.Start("noGuild"))
		using (UdpClient _guildless = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
		using (UdpClient _member = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
		{
			_guildless.Client.ReceiveTimeout = 5000;
			_member.Client.ReceiveTimeout = 5000;
			CommunityTests.UntilInChannel(_session);
			CommunityTests.Send(_guildless, "{\"t\":\"2\",\"u\":\"77\",\"i\":\"other\",\"g\":\"0\"}");
			CommunityTests.Receive(_guildless);
			OpenNewGuild();
			PressGuildTab((int)GuildWindowMainMenuIndex.GWMMI_FIND_BUTTON);
			GuildListGridItem[] _rows = null;
			LobbyStart.RunUntil(() => (_rows = Object.FindObjectsOfType<GuildListGridItem>()).Length == 2);

			GuildListGridItem _free = _rows.Single(_row => _row._objectAdmission.activeSelf);
			_free.OnClickInfo();
			GuildInfoModal _info = null;
			LobbyStart.RunUntil(() => (_info = Object.FindObjectOfType<GuildInfoModal>()) != null && _info._objectRegistButton.activeSelf);
			Assert.Equal(2, Object.FindObjectsOfType<MemberGridItem>().Length);
			Assert.DoesNotContain(UserDataManager.UserData.GetID(), Object.FindObjectsOfType<GuildItemUserInfo>().Select(_row => _row._labelname.text));
			// A member row's Info opens his card.
			Object.FindObjectsOfType<GuildItemUserInfo>().Single(_row => _row._labelname.text == "rival").GetComponentInParent<MemberGridItem>().OnClickMemberButton();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<PlayerInfoCardWindow>() != null && _session.Requests("selectOtherUserData").Count > 0);
			Assert.Contains("\"user_index\":\"2\"", _session.Requests("selectOtherUserData").Single());
			LobbyStart.Find<PlayerInfoCardWindow>().GetComponent<ModalWindow>().OnClose();
			// The founder's row's Info opens his card, which names him as his row does.
			Object.FindObjectsOfType<GuildItemUserInfo>().Single(_row => _row._labelname.text == "Founder").GetComponentInParent<MemberGridItem>().OnClickMemberButton();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<PlayerUserInfoContain>()?._labelUserName.text == "Founder");
			LobbyStart.Find<PlayerInfoCardWindow>().GetComponent<ModalWindow>().OnClose();
			_info.OnClickRegister();
			LobbyStart.Find<MessageBox>().OnOk();
			LobbyStart.RunUntil(() => GuildManager.IsGuild() && Object.FindObjectOfType<MyGuild>() != null);
			Assert.Equal("My guild", Named("GuildWindow - Modal").GetComponent<GuildWindow>()._labelMainTapTitle.text);
			_info.GetComponent<ModalWindow>().OnClose();
			Assert.Null(Object.FindObjectOfType<GuildInfoModal>());
			uint _joined = GuildManager.GetMyGuildHomeInfo().GetGuildIndex();
			Assert.Equal(GuildAdmissionType.Freedom, GuildManager.GetMyGuildHomeInfo().GetAdmissionType());
			Assert.Equal("Another", GuildManager.GetMyGuildHomeInfo().GetName());
			Assert.Equal(GuildMemberPosition.GMP_MEMBER, GuildManager.GetMyGuildHomeInfo().GetMemberByIndex(1).GetMemberType());
			Assert.Contains("\"guild_index\":\"" + _joined + "\"", _session.Requests("guildRegister").Single());
			Assert.Contains("\"register_type\":\"0\"", _session.Requests("guildRegister").Single());
			// Reopened, the guild window still holds the joined guild.
			Assert.Equal(GuildManager.GetMyGuildHomeInfo().GetName(), ReopenGuildWindow(_session));

			CommunityTests.Send(_member, "{\"t\":\"2\",\"u\":\"78\",\"i\":\"member\",\"g\":\"" + _joined + "\"}");
			CommunityTests.Receive(_member);
			bool _pinged = false;
			_session._chatServer._log = _line => _pinged |= _line.Contains("{\"t\":\"2\",\"u\":\"" + UserDataManager.UserData.GetUserIndex() + "\"") && _line.Contains("\"g\":\"" + _joined + "\"}");
			LobbyStart.RunUntil(() => _pinged, 15f);
			GameObject.Find("ChannelButton").SendMessage("OnClick");
			ChannelWindow _window = LobbyStart.Find<ChannelWindow>();
			CommunityTests.Say(_window, ChannelTabType.CTT_GUILD, "hello new guild");
			JSONObject _guildLine = CommunityTests.NextLine(_member);
			Assert.Equal("6", _guildLine["t"].str);
			Assert.Equal("hello new guild", _guildLine["c"].str);
			CommunityTests.Say(_window, ChannelTabType.CTT_NORMAL, "hello channel");
			Assert.Equal("hello channel", CommunityTests.NextLine(_guildless)["c"].str);
		}
	}

	/// <summary>A found guild's row: its info's join and the box's OK; the window opens on My guild, then the info's close.</summary>
	static void JoinGuild(GuildListGridItem _row)
	{
		_row.OnClickInfo();
		GuildInfoModal _info = null;
		LobbyStart.RunUntil(() => (_info = Object.FindObjectOfType<GuildInfoModal>()) != null && _info._objectRegistButton.activeSelf);
		_info.OnClickRegister();
		LobbyStart.Find<MessageBox>().OnOk();
		LobbyStart.RunUntil(() => GuildManager.IsGuild() && Object.FindObjectOfType<MyGuild>() != null);
		_info.GetComponent<ModalWindow>().OnClose();
	}

	/// <summary>The new guild panel's name and introduction typed, then its create button and the confirmation's OK.</summary>
	static void CreateGuild(NewGuild _new)
	{
		_new._inputScriptName.value = "Guild";
		_new.OnChangeName();
		_new._inputScriptIntroduct.value = "Hello";
		_new.OnChangeIntroduct();
		LobbyStart.TapWhenOn(_new._objectGuildCreateButton);
	}

	[Fact]
	public void MakingAGuildTakesItsPriceAndIsRefusedWithoutTheGold()
	{
		using (Program.Session _session = LobbyStart.Start("noGuildNoGold"))
		{
			CreateGuild(OpenNewGuild());
			LobbyStart.RunUntil(() => Object.FindObjectOfType<ShopMoveMessageBox>() != null);
			Assert.Empty(_session.Requests("guildCreate"));
			// The free guild 4, which costs nothing, is joined all the same; reopened, the window still holds it.
			LobbyStart.Find<ShopMoveMessageBox>().OnClose();
			PressGuildTab((int)GuildWindowMainMenuIndex.GWMMI_FIND_BUTTON);
			GuildListGridItem _free = null;
			LobbyStart.RunUntil(() => (_free = Object.FindObjectsOfType<GuildListGridItem>().SingleOrDefault(_row => _row._objectAdmission.activeSelf)) != null);
			JoinGuild(_free);
			Assert.Equal("Another", ReopenGuildWindow(_session));
		}
		// "guildInvitation" is "noGuild" with an invitation: the guild is made all the same.
		using (Program.Session _session = LobbyStart.Start("guildInvitation"))
		{
			NewGuild _new = OpenNewGuild();
			Assert.Equal(GuildInfoData.GetGuildMarkBasicList().Count, Object.FindObjectsOfType<GuildMarkGridItem>().Length);
			int _gold = UserDataManager.UserData.GetGold();
			// The second mark's icon (its cell gave it the mark's index): its tap picks that mark for the guild.
			LobbyStart.TapIcon(LobbyStart.Find<GuildMarkGridList>(), 2);
			// The join-type switch (off: by approval) tapped on: the guild is made for free joining.
			Assert.Equal("button_off", _new._objectAdmissionTypeButton.GetComponentInChildren<UISprite>().spriteName);
			LobbyStart.TapWhenOn(_new._objectAdmissionTypeButton);
			CreateGuild(_new);
			LobbyStart.Find<MessageBox>().OnOk();
			LobbyStart.RunUntil(() => GuildManager.IsGuild() && GuildManager.GetMyGuildHomeInfo().GetGuildIndex() == 3);
			Assert.Contains("\"guild_name\":\"Guild\"", _session.Requests("guildCreate").Single());
			Assert.Contains("\"guild_mark\":\"2\"", _session.Requests("guildCreate").Single());
			Assert.Contains("\"guild_type\":\"0\"", _session.Requests("guildCreate").Single());
			Assert.Equal(GuildAdmissionType.Freedom, GuildManager.GetMyGuildHomeInfo().GetAdmissionType());
			Assert.Equal(_gold - GuildInfoData.GetInfo()._guildCreateGold, UserDataManager.UserData.GetGold());
			LobbyStart.RunUntil(() => _session.Requests("guildRegisterByGuild").Count > 0);
			Assert.Contains("\"guild_index\":\"3\"", _session.Requests("guildMemberList").Single());
			Assert.Contains("\"guild_index\":\"3\"", _session.Requests("guildRegisterByGuild").Single());
			Assert.Equal(GuildMemberPosition.GMP_MASTER, GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType());
			// Reopened, the guild window still holds the made guild as its request sent it.
			Assert.Equal(new object[] { "Guild", "Hello", GuildAdmissionType.Freedom, 2 }, new object[] { ReopenGuildWindow(_session), LobbyStart.Find<GuildBaseInfoView>()._labelIntroduction.text, GuildManager.GetMyGuildHomeInfo().GetAdmissionType(), GuildManager.GetMyGuildHomeInfo().GetMark() });
			// The new guild's own row of the guild war rank tab: no rank, no points.
			PressGuildTab(3);
			SmallGuildRankingContain _ranking = null;
			LobbyStart.RunUntil(() => (_ranking = Object.FindObjectOfType<SmallGuildRankingContain>()) != null && _ranking._objectMyGuildItem.activeSelf);
			SmallGuildRankingGridListItem _own = _ranking._objectMyGuildItem.GetComponent<SmallGuildRankingGridListItem>();
			Assert.Equal(new[] { "-", "Guild", "0" }, new[] { _own._labelRank.text, _own._labelName.text, _own._labelPoint.text });
			// Guild 1's row (rank 1) opens its info: its own members, without the player and without guild 2's master.
			LobbyStart.RunUntil(() => _ranking._objectGrid.GetComponentsInChildren<SmallGuildRankingGridListItem>().Any(_row => _row._labelRank.text == "1"));
			_ranking._objectGrid.GetComponentsInChildren<SmallGuildRankingGridListItem>().Single(_row => _row._labelRank.text == "1").OnClickInfo();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<GuildInfoModal>()?.GetComponentsInChildren<GuildItemUserInfo>().Length > 0);
			Assert.Equal(new[] { "Member Master" }, LobbyStart.Find<GuildInfoModal>().GetComponentsInChildren<GuildItemUserInfo>().Select(_row => _row._labelname.text + " " + _row._labelMemberType.text));
		}
	}

	[Fact]
	public void GuildWarMapOpensOnTheMatchedEnemyAndACastleJoinsTheBattle()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			Assert.Equal(GuildWarMatchType.GWMT_MATCH, GuildWarManager.GetGuildWarMatchType());
			OpenPvpMenu();
			LobbyStart.Find<GuildBattleButtonLink>().OnClick();
			GuildWarObjectManager _manager = LobbyStart.Find<GuildWarObjectManager>();
			LobbyStart.RunUntil(() => _manager._objectGuildwarMapWindow.activeSelf);
			Assert.Equal(2u, GuildWarManager.GetEnemyGuildIndex());
			Assert.Equal("Rival", GuildManager.GetGuildHomeByIndex(2).GetName());
			Assert.Equal(2, _session.Requests("requestMyGuildwarRanking").Count);
			// The first entry's match effect: each guild's rank as the guild war's ranking list has it.
			GuildwarMatchEffect _match = null;
			LobbyStart.RunUntil(() => (_match = Object.FindObjectOfType<GuildwarMatchEffect>()) != null);
			Assert.Equal(new[] { "Rank 1", "Rank 2" }, new[] { _match._labelOwnerGuildRank.text, _match._labelEnemyGuildRank.text });

			GuildWarsCastle[] _castles = null;
			LobbyStart.RunUntil(() => (_castles = Object.FindObjectsOfType<GuildWarsCastle>()).Length == 2);
			_castles.Single(_castle => _castle.GetComponentInChildren<GuildwarObjectAnimationPlay>().name.StartsWith("GuildWarsCastleEnemy")).OnClickShowInfo();
			GuildWarsCastleInfo _castleInfo = null;
			LobbyStart.RunUntil(() => (_castleInfo = Object.FindObjectOfType<GuildWarsCastleInfo>()) != null && Object.FindObjectOfType<GuildWarsCastleInfoEnemyTeam>() != null);
			// The formation: the castle owner's guild war deck on the player card.
			_castleInfo.OnClickFormation();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<PlayerUserInfoGuildWarContain>() != null && GamePlayerInfoManager.GetPlayerInfoCardByIndex(6).GetSimpleBattleDataList(GamePlayerInfoUITab.GPIUT_GUILDWAR).Count == 2);
			Assert.Contains("\"user_index\":\"6\"", _session.Requests("guildwarDeckList").Single());
			// The tab names his guild and its level.
			LobbyStart.RunUntil(() => LobbyStart.Find<PlayerUserInfoGuildWarContain>()._objectGuild.GetComponent<GamePlayerInfoCardGuild>() is GamePlayerInfoCardGuild _guild && _guild._labelGuildName.text == "Rival" && _guild._labelGuildLevel.text == "Lv.1");
			LobbyStart.Find<PlayerInfoCardWindow>().GetComponent<ModalWindow>().OnClose();
			LobbyStart.TapWhenOn(_castleInfo._objectEnemyTeam.GetComponent<GuildWarsCastleInfoEnemyTeam>()._objectBattleButton);
			LobbyStart.RunUntil(() => LoadingManager.GetLoadLevel() == (int)LevelType.LT_BATTLE_VIEW);
			Assert.Contains("\"enemy_index\":\"6\"", _session.Requests("requestGuildwarBattleJoin").Single());
			Assert.Equal((int)BattleModeType.BATTLE_MODE_GUILDWARS, BattlePlayManager.GetBattleModeType());
			// The ready screen's refresh asks the castle's log again (the player's lost attack): its points stay 10, and it is still attacked.
			GuildwarBattleReadyExtendPointInfo _point = null;
			LobbyStart.RunUntil(() => (_point = Object.FindObjectOfType<GuildwarBattleReadyExtendPointInfo>()) != null, 30f);
			_point.RefreshOnClick();
			LobbyStart.RunUntil(() => _session.Requests("requestGuildwarObjectBattleHistory").Count == 1);
			LobbyStart.UntilAnswered();
			Assert.Equal("10", _point._labelPoint.text);
			int _gold = UserDataManager.UserData.GetGold();
			PlayBattle(_session, "requestGuildwarBattleEnd");
			Assert.Single(_session.Requests("requestGuildwarBattleStart"));
			LobbyStart.RunUntil(() => UserDataManager.UserData.GetGold() == _gold + 100);
			Assert.Equal(100, BattlePlayManager.ResultData.GetGoodsBasicList().Single()._count);
			ReturnToLobby();
			Assert.NotNull(Object.FindObjectOfType<GuildWarObjectManager>());
		}
	}

	[Fact]
	public void TerritoryOpensItsAreasReturnsAnOccupationOpensTheShopAndInvades()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			Assert.True(TerritorialManager.OpenTerritory);
			OpenPvpMenu();
			LobbyStart.Find<TerritorialMenuButtonLink>().OnClick();
			TerritorialExpansion _expansion = null;
			LobbyStart.RunUntil(() => (_expansion = Object.FindObjectOfType<TerritorialExpansion>()) != null && Object.FindObjectOfType<TerritorialTile>() != null);
			Assert.Single(_session.Requests("selectTerritoryBattleHistory"));
			Assert.Equal(2, Object.FindObjectsOfType<TerritorialTile>().Length);
			_expansion.OnClickBattleLogButton();
			LobbyStart.Find<TerritoryLogContain>().OnClickClose();
			Assert.Null(Object.FindObjectOfType<TerritoryLogContain>());

			Object.FindObjectsOfType<TerritorialTile>()[0].OnItemClick();
			TerritorialObjectInfoComplete _complete = null;
			LobbyStart.RunUntil(() => (_complete = Object.FindObjectOfType<TerritorialObjectInfoComplete>()) != null);
			int _resources = ItemInvenManager.GetItemInvenCountByCode((int)ItemType.IT_RESOURCES_ETC, TerritorialData.GetBasicList()._rewardResourceCode);
			_complete.OnClickReturn();
			LobbyStart.RunUntil(() => TerritorialManager.GetTerritoryInvenBasicByObjectIndex(1).GetInvenState() == TerritoryInvenState.TIS_EMPTY);
			Assert.Equal(_resources + 100, ItemInvenManager.GetItemInvenCountByCode((int)ItemType.IT_RESOURCES_ETC, TerritorialData.GetBasicList()._rewardResourceCode));

			// The reward list: a row a duel tier (the player's own, bronze, in focus), each with the area's most reward (the
			// tier's, with the week's boost of 1.5); the second area's tab selects that area; it closes by its own close.
			_expansion.OnClickRewardListButton();
			TerritorialRewardList _rewardList = _expansion._objectRewardListWindow.GetComponent<TerritorialRewardList>();
			TerritorialRewardInfoItem[] _rows = _rewardList.GetComponentsInChildren<TerritorialRewardInfoItem>();
			Assert.Equal(new[] { "Tier 1", "Tier 2", "Tier 3", "Tier 4" }, _rows.Select(_r => LobbyStart.Text(_r._objectRewardSectionName)));
			Assert.Equal(new[] { "Tier 4" }, _rows.Where(_r => _r._objectFocus.activeSelf).Select(_r => LobbyStart.Text(_r._objectRewardSectionName)));
			Assert.Equal(new[] { 300, 225, 150, 75 }.Select(_n => "Max. " + _n), _rows.Select(_r => LobbyStart.Text(_r._objectMaxReward)));
			TerritorialAreaTabItem[] _tabs = _rewardList.GetComponentsInChildren<TerritorialAreaTabItem>();
			Assert.Equal(new[] { "Area 1", "Area 2" }, _tabs.Select(_t => LobbyStart.Text(_t._objectName)));
			_tabs[1].OnClick();
			Assert.Equal(new[] { false, true }, _tabs.Select(_t => _t._objectSelect.activeSelf));
			_rewardList.OnClickClose();
			Assert.False(_rewardList.gameObject.activeSelf);

			_expansion.OnClickTradingPostButton();
			LobbyStart.RunUntil(() => TerritorialManager.ShopOpenSlot == 1 && TerritorialManager.IsBuyShopItem(1));
			Assert.Equal(1, _expansion._objectShopWindow.GetComponent<ShopWindow>()._npcParent.childCount);

			_expansion.OnClickLooting();
			LobbyStart.RunUntil(() => TerritorialManager.CurrentOwnerIndex == 2 && TerritorialManager.GetTerritoryInvenBasicByObjectIndex(1, false) != null);

			EngineHost.RunFrames(10);
			// The enemy's area reads as lootable, with its amount.
			TerritorialTile _enemyTile = Object.FindObjectsOfType<TerritorialTile>()[0];
			Assert.Equal("Can be looted", LobbyStart.Text(_enemyTile._objectStateText));
			Assert.True(int.Parse(LobbyStart.Text(_enemyTile._objectRewardInfo.GetComponent<TerritorialTileRewardInfo>()._objectRewardCount)) > 0);
			_enemyTile.OnItemClick();
			TerritorialObjectInfoLooting _looting = null;
			LobbyStart.RunUntil(() => (_looting = Object.FindObjectOfType<TerritorialObjectInfoLooting>()) != null);
			// A champion's area (week rank 1, rating 1500), half its time passed: a reward of 100 of the champion's 200, of
			// which a one-, two- and three-star win loots 10, 20 and 30; the panel reads its info and time left.
			LobbyStart.RunUntil(() => TerritorialManager.GetTerritoryInvenBasicByObjectIndex(1, false).WeekRating == 1500);
			TerritoryObjectStarRewardInfo _stars = _looting._objectStarRewardInfo.GetComponent<TerritoryObjectStarRewardInfo>();
			LobbyStart.RunUntil(() => LobbyStart.Text(_stars._objectStarReward[2]) == "30");
			Assert.Equal(new[] { "10", "20", "30" }, _stars._objectStarReward.Select(LobbyStart.Text));
			Assert.Equal("Win the battle to loot these resources.", LobbyStart.Text(_looting._objectInfo));
			Assert.EndsWith("left", LobbyStart.Text(_looting._objectCompleteTime));
			int _resource = ItemInvenManager.GetItemInvenByCode(1).GetCount();
			string[] _promised = _stars._objectStarReward.Select(LobbyStart.Text).ToArray();
			_looting._objectEnterButton.SendMessage("OnClick");
			LobbyStart.RunUntil(() => LoadingManager.GetLoadLevel() == (int)LevelType.LT_BATTLE_VIEW && BattlePlayManager.IsTerritorialExpansion());
			PlayBattle(_session, "territoryBattleResult");
			Assert.Single(_session.Requests("territoryBattleStart"));
			Assert.Equal(4, UserDataManager.DailyData.GetTerritoryClearCount());
			// The stars won loot the territory resource (code 1), as much as the panel named for them.
			int _won = BattlePlayManager.GetResultStar();
			Assert.Contains("\"territory_stars\":\"" + _won + "\"", _session.Requests("territoryBattleResult")[0]);
			LobbyStart.RunUntil(() => ItemInvenManager.GetItemInvenByCode(1).GetCount() == _resource + int.Parse(_promised[_won - 1]));
			Assert.Equal(2, TerritorialManager.SearchCount);
			ReturnToLobby();
			Assert.NotNull(Object.FindObjectOfType<TerritorialExpansion>());
		}
	}

	[Fact]
	public void TerritoryFirstPlacingOfTheTablesDefendersOnAnEmptyAreaIsSaved()
	{
		using (Program.Session _session = LobbyStart.Start("emptyTerritory"))
		{
			OpenPvpMenu();
			LobbyStart.Find<TerritorialMenuButtonLink>().OnClick();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<TerritorialTile>() != null);
			Object.FindObjectsOfType<TerritorialTile>()[0].OnItemClick();
			TerritorialObjectInfoEmpty _empty = null;
			LobbyStart.RunUntil(() => (_empty = Object.FindObjectOfType<TerritorialObjectInfoEmpty>()) != null);
			_empty.OnClickDefence();
			BattleReadyExtendWindow _ready = LobbyStart.AutoDeckOnReadyScreen();
			// The screen's Revert button puts the area's deck back as it opened (empty); the auto deck again.
			BattleReadyExtendMainButtons _buttons = _ready._objectMainButtons.GetComponent<BattleReadyExtendMainButtons>();
			Assert.True(_buttons._objectTerritorialDefenceSave.activeInHierarchy && _buttons._objectTerritorialDefenceRevert.activeInHierarchy);
			LobbyStart.TapWhenOn(_buttons._objectTerritorialDefenceRevert);
			Assert.Equal(0, BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(false));
			Assert.False(CharDeckManager.IsDeckChange());
			LobbyStart.AutoDeckOnReadyScreen();
			EngineHost.frameStep = 1f / 30f;
			int _limit = BattlePlayManager.GetTerritoryInvenBasic().GetObjectBasic()._defenceCharLimit;
			Assert.Equal(_limit, BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(false));
			// The deck holds the level's whole cost: one more character is refused, with the cost's sentence in the lobby's message box.
			Assert.Equal(UserDataManager.UserData.GetMaxDeckCost(), BattlePlayManager.GetOwnerPlayData().GetDeckCost());
			uint _other = CharInvenManager.GetAllInvenList().First(_c => BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList().All(_d => _d.GetBattleInvenIndex() != _c.GetIndex())).GetIndex();
			MessageBox _refusal = LobbyStart.PlaceOnFreeCell(_ready, _other);
			Assert.Equal("The deck's cost limit is exceeded.", _refusal._labelMent.text);
			Assert.Equal(_limit, BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(false));
			_refusal.OnOk();

			// The screen's Save button, then the box's OK: the request carries the placed heroes, each with its cell.
			_buttons._objectTerritorialDefenceSave.SendMessage("OnClick");
			LobbyStart.Find<MessageBox>().OnOk();
			LobbyStart.RunUntil(() => BattlePlayManager.IsTerritorialDefenceRelocate());
			Assert.Contains("\"set_flag\":\"0\"", _session.Requests("territoryExtractionStart").Single());
			Assert.All(BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList().Where(_c => _c.GetChar() != null), _c => Assert.Contains("\"index\":\"" + _c.GetBattleInvenIndex() + "\",\"position\":\"" + _c.GetGridIndex() + "\"", _session.Requests("territoryExtractionStart")[0]));
			Assert.Contains("\"list_count\":\"" + _limit + "\"", _session.Requests("territoryExtractionStart").Single());
			Assert.Equal(_limit, BattlePlayManager.GetTerritoryInvenBasic().GetDeckList().Count);
			Assert.Equal(TerritoryInvenState.TIS_EXTRACTION, BattlePlayManager.GetTerritoryInvenBasic().GetInvenState());
		}
	}

	[Fact]
	public void GuildWarLobbyShowsWhileTheGuildIsNotMatchedAndTheMasterAppliesWithChosenMembersThenCancels()
	{
		using (Program.Session _session = LobbyStart.Start("guildwarLobby"))
		{
			OpenPvpMenu();
			LobbyStart.Find<GuildBattleButtonLink>().OnClick();
			GuildWarObjectManager _manager = LobbyStart.Find<GuildWarObjectManager>();
			LobbyStart.RunUntil(() => _manager._objectGuildwarLobbyWindow.activeSelf);
			Assert.Equal(GuildWarMatchType.NONE, GuildWarManager.GetGuildWarMatchType());
			Assert.Contains("\"guild_index\":\"" + GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex() + "\"", _session.Requests("requestGuildwarLobbyInfo").Single());
			Assert.False(_manager._objectGuildwarMapWindow.activeSelf);
			Assert.Equal(BattleModeType.BATTLE_MODE_GUILDWAR_LOBBY, (BattleModeType)BattlePlayManager.GetBattleModeType());

			GuildwarLobbyWindow _lobby = LobbyStart.Find<GuildwarLobbyWindow>();
			GuildwarLobbyMatchingState _state = LobbyStart.Find<GuildwarLobbyMatchingState>();
			GuildBattleLobbyMemberGridItem _member = null;
			LobbyStart.RunUntil(() => (_member = Object.FindObjectsOfType<GuildBattleLobbyMemberGridItem>().SingleOrDefault(_row => _row.GetComponentInChildren<GuildItemUserInfo>()._labelname.text == "Member")) != null);
			Assert.True(_state._objectJoinButton.activeSelf);
			Assert.StartsWith("Applications close in ", _state._labelRemainSecJoinButton.text);
			Assert.Single(_session.Requests("requestGuildwarDeckMemberList"));

			// Both members chosen: the war's one mode takes one, so the server refuses with its limit.
			_member.OnClickMemberSelect();
			Assert.True(_state._objectJoinButton.GetComponent<ButtonEnable>()._collider.enabled);
			_state._objectJoinButton.SendMessage("OnClick");
			LobbyStart.RunUntil(() => Object.FindObjectOfType<MessageBox>() != null && _session.Requests("requestGuildwarJoinApply").Count == 1);
			Assert.Equal("Up to 1 members can take part.", LobbyStart.Find<MessageBox>()._labelMent.text);
			LobbyStart.Find<MessageBox>().OnOk();
			Assert.Equal(GuildWarMatchType.NONE, GuildWarManager.GetGuildWarMatchType());

			_member.OnClickMemberSelect();
			Assert.True(_state._objectJoinButton.GetComponent<ButtonEnable>()._collider.enabled);
			_state._objectJoinButton.SendMessage("OnClick");
			LobbyStart.RunUntil(() => _state._objectCancelButton.activeSelf);
			string _apply = _session.Requests("requestGuildwarJoinApply").Last();
			Assert.Contains("\"user_list\":{\"0\":{\"index\":\"1\"},\"list_count\":\"1\"}", _apply);
			Assert.Contains("\"mode_type\":\"1\"", _apply);
			Assert.Equal(GuildWarMatchType.GWMT_SERCHING, GuildWarManager.GetGuildWarMatchType());
			Assert.False(_state._objectJoinButton.activeSelf);
			Assert.True(_lobby._objectSerchingEffect.activeSelf);

			_lobby.OnClickCancel();
			LobbyStart.RunUntil(() => _state._objectJoinButton.activeSelf);
			Assert.Single(_session.Requests("requestGuildwarJoinCancel"));
			Assert.Equal(GuildWarMatchType.NONE, GuildWarManager.GetGuildWarMatchType());
			Assert.False(_lobby._objectSerchingEffect.activeSelf);
		}
	}

	/// <summary>
	/// The lobby's guild ranking opens the ranking window on the guild war; its first-place button lists the guild war's
	/// first places (guildWarRankingTopList), a row a guild, named and ranked by its wins.
	/// </summary>
	[Fact]
	public void TheGuildRankingsFirstPlaceButtonListsTheGuildWarsFirstGuilds()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			GameObject.Find("LobbyButtonGuildRanking").SendMessage("OnClick");
			LobbyStart.RunUntil(() => Object.FindObjectOfType<TopRankingWindow>() != null);
			// A guild's row (the player's guild) opens that guild's info with its members.
			LobbyStart.RunUntil(() => Object.FindObjectsOfType<TopRankingGridItem>().Any(_r => LobbyStart.Text(_r._objectName) == "Guild"));
			Object.FindObjectsOfType<TopRankingGridItem>().Single(_r => LobbyStart.Text(_r._objectName) == "Guild").OnClickInfo();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<GuildInfoModal>() is GuildInfoModal _info && _info._objectGuildBaseInfoView.GetComponent<GuildBaseInfoView>()._labelName.text == "Guild" && _info.GetComponentsInChildren<GuildItemUserInfo>().Any(_row => _row._labelname.text == "local"));
			LobbyStart.Find<GuildInfoModal>().GetComponent<ModalWindow>().OnClose();
			LobbyStart.Find<Top1stButton>().OnClickTop1stButton();
			Top1stRankingWindow _top1st = LobbyStart.Find<Top1stRankingWindow>();
			TopRankingGridItem[] _rows = null;
			LobbyStart.RunUntil(() => (_rows = _top1st._objectRankingGrid.GetComponentsInChildren<TopRankingGridItem>()).Length == 2);
			Assert.Single(_session.Requests("guildWarRankingTopList"));
			Assert.Equal(new[] { "Guild", "Rival" }, _rows.OrderByDescending(_r => _r.transform.localPosition.y).Select(_r => LobbyStart.Text(_r._objectName)));
			Assert.Equal(new[] { 1, 2 }, ModeTopRankingManager.GetModeTop1stRankingDictionary((int)TopRankingModeType.TRMT_RANK_GUILD_WAR).Select(_r => _r._rank));
		}
	}

	/// <summary>
	/// The guild war lobby's defence deck (reply overlay "guildwarAlreadyMatched": not matched, and an application refused as
	/// already matched): the ready screen in its deck setting saves the deck (requestSetGuildwarDeckList) and goes back to the
	/// lobby; the refused application reloads the war's state, now matched, and a save is then refused without a request.
	/// </summary>
	[Fact]
	public void TheGuildWarDefenceDeckIsSavedOutsideAMatchAndRefusedInOne()
	{
		using (Program.Session _session = LobbyStart.Start("guildwarAlreadyMatched"))
		{
			OpenPvpMenu();
			LobbyStart.Find<GuildBattleButtonLink>().OnClick();
			GuildBattleLobbyStateChanger _changer = null;
			LobbyStart.RunUntil(() => (_changer = Object.FindObjectOfType<GuildBattleLobbyStateChanger>()) != null && Object.FindObjectsOfType<GuildBattleLobbyMemberGridItem>().Length > 0);
			_changer.OnClickGuildWarDefenceDeck();
			BattleReadyExtendWindow _ready = null;
			LobbyStart.RunUntil(() => (_ready = Object.FindObjectOfType<BattleReadyExtendWindow>()) != null && _ready._objectMainButtons.activeInHierarchy);
			Assert.True(BattlePlayManager.IsGuildDeckSetting());
			// The screen's Save button, which the deck setting shows beside its revert button, on once the deck has changed (a hero
			// taken off).
			GameObject _save = _ready._objectMainButtons.GetComponent<BattleReadyExtendMainButtons>()._objectGuildwarDefenceSave;
			Assert.True(_save.activeInHierarchy && _ready._objectMainButtons.GetComponent<BattleReadyExtendMainButtons>()._objectGuildwarDefenceRevert.activeInHierarchy);
			LobbyStart.CharList(_ready);
			LobbyStart.TakeOffFirstHero();
			LobbyStart.TapWhenOn(_save);
			LobbyStart.RunUntil(() => _session.Requests("requestSetGuildwarDeckList").Count == 1 && !CharDeckManager.IsDeckChange());
			string _saved = _session.Requests("requestSetGuildwarDeckList")[0];
			Assert.Contains("\"guild_index\":\"" + GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex() + "\"", _saved);
			// The saved deck (the screen's placed heroes) is the player's guild war deck now.
			System.Collections.Generic.List<CharDeckBasic> _deck = CharDeckManager.GetGuildwarDeck().Where(_c => _c.GetInvenIndex() != 0).ToList();
			Assert.NotEmpty(_deck);
			Assert.All(_deck, _c => Assert.Contains(_c.GetInvenIndex() + "*", _saved));
			_changer.OnClickGuildLobby();
			GuildwarLobbyWindow _lobby = null;
			LobbyStart.RunUntil(() => (_lobby = Object.FindObjectOfType<GuildwarLobbyWindow>()) != null && LobbyStart.Find<GuildwarLobbyMatchingState>()._objectJoinButton.activeInHierarchy);

			LobbyStart.TapWhenOn(LobbyStart.Find<GuildwarLobbyMatchingState>()._objectJoinButton);
			MessageBox _box = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();
			LobbyStart.RunUntil(() => _box.gameObject.activeInHierarchy && GuildWarManager.GetGuildWarMatchType() == GuildWarMatchType.GWMT_MATCH);
			Assert.Equal("The guild war match has already been made.", _box._labelMent.text);
			_box.OnOk();
			_changer.OnClickGuildWarDefenceDeck();
			LobbyStart.RunUntil(() => _ready._objectMainButtons.activeInHierarchy && BattlePlayManager.IsGuildDeckSetting());
			LobbyStart.CharList(_ready);
			LobbyStart.TakeOffFirstHero();
			LobbyStart.TapWhenOn(_save);
			Assert.True(_box.gameObject.activeInHierarchy);
			EngineHost.RunFrames(10);
			Assert.Single(_session.Requests("requestSetGuildwarDeckList"));
		}
	}

	[Fact]
	public void WithdrawingAnApplicationSendsTheOwnersCancelFlag()
	{
		TestEngine.Reset();
		GuildRegisterRequestCancel _request = new GuildRegisterRequestCancel((int)PendingCancelReason.PGC_CANCEL, new System.Collections.Generic.List<uint> { 7 }, new System.Collections.Generic.List<uint> { 1 }, null);
		Assert.Equal(((int)GuildRegisterRequestCancelFlag.GRCR_OWNER).ToString(), _request.GetJsonObject()["cancel_flag"].str);
	}

	[Fact]
	public void GuildWarWithADailyRewardDueShowsYesterdaysResultAndAddsTheReward()
	{
		using (Program.Session _session = LobbyStart.Start("guildwarDailyReward"))
		{
			int _gold = UserDataManager.UserData.GetGold();
			OpenPvpMenu();
			LobbyStart.Find<GuildBattleButtonLink>().OnClick();
			LobbyStart.RunUntil(() => _session.Requests("requestGuildwarDailyReward").Count == 1 && Object.FindObjectOfType<MessageBox>() != null);
			Assert.Equal("Yesterday's guild war: Victory. Its reward has been given.", LobbyStart.Find<MessageBox>()._labelMent.text);
			Assert.Equal(_gold + 100, UserDataManager.UserData.GetGold());
			// Its OK goes on to the season reward that the alarm says is due: its window names the season, the guild's points and the rank the season's rankings give it.
			int _jewels = UserDataManager.UserData.GetJewelry();
			LobbyStart.Find<MessageBox>().OnOk();
			GuildwarSeasonRewardEff _season = null;
			LobbyStart.RunUntil(() => (_season = Object.FindObjectOfType<GuildwarSeasonRewardEff>()) != null && _session.Requests("requestGuildwarSeasonReward").Count == 1);
			Assert.Equal("Season 1 has ended", _season._labelSeasonEndTitle.text);
			Assert.Equal("Guild war points 1200", _season._labelSeasonPoint.text);
			Assert.Equal("Rank 1", _season._labelSeasonRank.text);
			Assert.Equal(_jewels + 50, UserDataManager.UserData.GetJewelry());
		}
	}

	/// <summary>The lobby's guild button; the player's guild (he its master) opens on its home.</summary>
	static MyGuild OpenMyGuild()
	{
		LobbyStart.Find<LobbyButtonGuild>().SendMessage("OnClick");
		MyGuild _my = null;
		LobbyStart.RunUntil(() => (_my = Object.FindObjectOfType<MyGuild>()) != null && Object.FindObjectsOfType<MemberGridItem>().Length > 0);
		// The list's own start lays its rows out again.
		EngineHost.RunFrames(5);
		return _my;
	}

	static T Row<T>(string _name) where T : Component
	{
		T _row = null;
		LobbyStart.RunUntil(() => (_row = Object.FindObjectsOfType<T>().FirstOrDefault(_r => _r.GetComponentInChildren<GuildItemUserInfo>()._labelname.text == _name)) != null);
		return _row;
	}

	[Fact]
	public void AMembersCommentIsSetAndTheMasterAcceptsAnApplicantMakesAMemberSubMasterAndClaimsTheLevelReward()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			MyGuild _my = OpenMyGuild();
			// The player's own row: a comment longer than the guild's limit is refused with its words; a short one is saved.
			MemberGridItem _own = Row<MemberGridItem>("local");
			_own._input.value = "A comment far too long";
			_own.OnInputSummit();
			MessageBox _refusal = LobbyStart.Find<MessageBox>();
			Assert.Equal("A comment can be at most 15 characters.", _refusal._labelMent.text);
			_refusal.OnOk();
			Assert.Empty(_session.Requests("guildMemberSetComment"));
			Assert.Equal("", _own._labelIntroduce.text);
			_own._input.value = "Hi all";
			_own.OnInputSummit();
			LobbyStart.RunUntil(() => GuildManager.GetMyGuildHomeInfo().GetMemberByIndex(1).GetIntroduce() == "Hi all");
			Assert.Contains("\"comment\":\"Hi all\"", _session.Requests("guildMemberSetComment").Single());

			_my.OnClickManagement();
			// An applicant waits: the join requests' tab opens first. His row's card names him as his row does.
			ManagementItem _applicant = Row<ManagementItem>("Applicant");
			_applicant.OnClickButton3();
			PlayerUserInfoContain _card = null;
			LobbyStart.RunUntil(() => (_card = Object.FindObjectOfType<PlayerUserInfoContain>()) != null && _card._labelUserName.text != "");
			GuildItemUserInfo _applicantInfo = _applicant.GetComponentInChildren<GuildItemUserInfo>();
			Assert.Equal(new[] { _applicantInfo._labelname.text, _applicantInfo._labelLevel.text }, new[] { _card._labelUserName.text, _card._labelUserLevel.text });
			LobbyStart.Find<PlayerInfoCardWindow>().GetComponent<ModalWindow>().OnClose();
			_applicant.OnClickButton1();
			LobbyStart.RunUntil(() => GuildManager.GetMyGuildHomeInfo().GetMemberBasicList().Count == 3);
			Assert.Contains("\"user_index\":\"9006\"", _session.Requests("guildRegisterAgree").Single());
			Assert.Equal(GuildMemberPosition.GMP_MEMBER, GuildManager.GetMyGuildHomeInfo().GetMemberByIndex(9006).GetMemberType());
			// The card took his own reply: the duel rating it holds is the one his application listed.
			Assert.Equal(GuildManager.GetMyGuildHomeInfo().GetMemberByIndex(9006).GetGuildwarSortRating(), GuildManager.GetMyGuildHomeInfo().GetMemberByIndex(9006).GetPlayerInfoData().GetPlayerDuelRating());
			ManagementContain _waiting = Object.FindObjectOfType<ManagementContain>();
			Assert.Equal("Join requests 0", _waiting._labelTitle.text);

			_waiting.transform.parent.GetComponentsInChildren<TabButton>().Single(_tab => _tab._uniqueIndex == 0).SendMessage("OnPress", true);
			ManagementItem _member = Row<ManagementItem>("Member");
			Assert.Equal("Make sub-master", LobbyStart.Text(_member._objectSubMasterChangeButton));
			_member.OnChangeMemberPositionClick();
			MessageBox _ask = LobbyStart.Find<MessageBox>();
			Assert.Equal("Make Member a sub-master?", _ask._labelMent.text);
			_ask.OnOk();
			LobbyStart.RunUntil(() => LobbyStart.Text(_member._objectSubMasterChangeButton) == "Dismiss sub-master");
			Assert.Contains("\"member_type\":\"" + (int)GuildMemberPosition.GMP_SUB_MASTER + "\"", _session.Requests("guildPositionChange").Single());
			Assert.Equal(GuildMemberPosition.GMP_SUB_MASTER, GuildManager.GetMyGuildHomeInfo().GetMemberByIndex(7).GetMemberType());

			// The view's reward list shows the guild's levels; the row of the guild's level claims today's reward.
			GuildRewardItem[] _levels = null;
			LobbyStart.RunUntil(() => (_levels = Object.FindObjectsOfType<GuildRewardItem>()).Length == 2);
			Assert.Equal(new[] { "1", "2" }, _levels.Select(_row => LobbyStart.Text(_row._objectLabelCondition)).OrderBy(_level => _level));
			GuildRewardItem _today = _levels.Single(_row => _row._objectIssue.activeSelf);
			Assert.Equal("1", LobbyStart.Text(_today._objectLabelCondition));
			int _gold = UserDataManager.UserData.GetGold();
			int _infos = _session.Requests("ownerGuildInfo").Count;
			_today.OnClickGetReward();
			LobbyStart.RunUntil(() => _session.Requests("guildTodayReward").Count == 1 && _session.Requests("ownerGuildInfo").Count > _infos);
			Assert.Equal(_gold + 100, UserDataManager.UserData.GetGold());
			Assert.False(_today._objectIssue.activeSelf);
		}
	}

	[Fact]
	public void WithoutAGuildAnInvitationIsDeclinedAndAGuildIsFoundByName()
	{
		using (Program.Session _session = LobbyStart.Start("guildInvitation"))
		{
			OpenNewGuild();
			PressGuildTab((int)GuildWindowMainMenuIndex.GWMMI_INVITATION_BUTTON);
			GuildListGridItem _invitation = null;
			LobbyStart.RunUntil(() => (_invitation = Object.FindObjectsOfType<GuildListGridItem>().SingleOrDefault(_row => _row._labelName.text == "Rival")) != null);
			Assert.Equal("Decline", LobbyStart.Text(_invitation._objectButton2));
			// The inviting guild's info lists its own members, the player (in no guild yet) not among them.
			_invitation.OnClickInfo();
			GuildItemUserInfo[] _members = null;
			LobbyStart.RunUntil(() => Object.FindObjectOfType<GuildInfoModal>() != null && (_members = LobbyStart.Find<GuildInfoModal>().GetComponentsInChildren<GuildItemUserInfo>()).Length > 0);
			Assert.Contains("\"guild_index\":\"2\"", _session.Requests("guildMemberList").Last());
			Assert.DoesNotContain(UserDataManager.UserData.GetID(), _members.Select(_row => _row._labelname.text));
			Assert.Equal("Master", _members.Single(_row => _row._labelname.text == "Elder")._labelMemberType.text);
			LobbyStart.Find<GuildInfoModal>().GetComponent<ModalWindow>().OnClose();
			_invitation.OnClickButton2();
			LobbyStart.RunUntil(() => Object.FindObjectsOfType<GuildListGridItem>().Length == 0);
			Assert.Contains("\"guild_index\":\"2\"", _session.Requests("deleteGuildInvitation").Single());
			Assert.Empty(GuildManager.GetInvitationGuildList());

			PressGuildTab((int)GuildWindowMainMenuIndex.GWMMI_FIND_BUTTON);
			// Applying to guild 2 (by approval) from its row's info files the application: the info reads it pending, and the
			// player is not among its members.
			GuildListGridItem _approval = null;
			LobbyStart.RunUntil(() => (_approval = LobbyStart.Find<FindGuildContain>().GetComponentsInChildren<GuildListGridItem>().FirstOrDefault(_row => _row._labelName.text == "Rival")) != null);
			_approval.OnClickInfo();
			GuildInfoModal _info = null;
			LobbyStart.RunUntil(() => (_info = Object.FindObjectOfType<GuildInfoModal>()) != null && _info._objectRegistButton.activeSelf);
			_info.OnClickRegister();
			LobbyStart.Find<MessageBox>().OnOk();
			LobbyStart.RunUntil(() => _info._objectRemainingText.activeSelf && Object.FindObjectOfType<MessageBox>() == null);
			Assert.Contains("\"register_type\":\"1\"", _session.Requests("guildRegister").Single());
			Assert.Equal("Pending\n2 hours left", LobbyStart.Text(_info._objectRemainingText));
			Assert.False(GuildManager.IsGuild());
			Assert.DoesNotContain(UserDataManager.UserData.GetID(), _info.GetComponentsInChildren<GuildItemUserInfo>().Select(_row => _row._labelname.text));
			_info.GetComponent<ModalWindow>().OnClose();
			FindGuildContain _find = LobbyStart.Find<FindGuildContain>();
			_find._inputLabel.value = "Nobody";
			_find.SearchOnClick();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<MessageBox>() != null);
			Assert.Equal("Nothing was found with that name.", LobbyStart.Find<MessageBox>()._labelMent.text);
			LobbyStart.Find<MessageBox>().OnOk();
			_find._inputLabel.value = "Another";
			_find.SearchOnClick();
			LobbyStart.RunUntil(() => Object.FindObjectsOfType<GuildListGridItem>().Select(_row => _row._labelName.text).SequenceEqual(new[] { "Another" }));
			Assert.Contains("\"search_name\":\"Another\"", _session.Requests("refreshGuildFindIdList").Last());
			// The found guild is joined; reopened, the window still holds it.
			JoinGuild(Object.FindObjectsOfType<GuildListGridItem>().Single());
			Assert.Equal("Another", ReopenGuildWindow(_session));
		}
		// The invitation's Accept joins guild 2, whose list then holds the player as a member: the window opens on his guild.
		using (Program.Session _session = LobbyStart.Start("guildInvitation"))
		{
			OpenNewGuild();
			PressGuildTab((int)GuildWindowMainMenuIndex.GWMMI_INVITATION_BUTTON);
			GuildListGridItem _invitation = null;
			LobbyStart.RunUntil(() => (_invitation = Object.FindObjectsOfType<GuildListGridItem>().SingleOrDefault()) != null);
			_invitation.OnClickButton1();
			LobbyStart.RunUntil(() => GuildManager.IsGuild() && Object.FindObjectOfType<MyGuild>() != null);
			Assert.Equal("My guild", Named("GuildWindow - Modal").GetComponent<GuildWindow>()._labelMainTapTitle.text);
			// Reopened, the guild window still holds guild 2.
			Assert.Equal(GuildManager.GetMyGuildHomeInfo().GetName(), ReopenGuildWindow(_session));
		}
	}

	[Fact]
	public void GuildWarBattleLogShowsThePlayersAttackAndEachCastlesLogItsDefence()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			OpenPvpMenu();
			LobbyStart.Find<GuildBattleButtonLink>().OnClick();
			GuildWarObjectManager _manager = LobbyStart.Find<GuildWarObjectManager>();
			LobbyStart.RunUntil(() => _manager._objectGuildwarMapWindow.activeSelf && Object.FindObjectsOfType<GuildWarsCastle>().Length == 2);
			LobbyStart.Find<GuildBattleLobbyLogWindowSelector>().OnClickLobbyLogButton();
			GuildWarsBattleLogWindow _log = LobbyStart.Find<GuildWarsBattleLogWindow>();
			_log.GetComponentsInChildren<TabButton>().Single(_tab => _tab._uniqueIndex == 0).SendMessage("OnPress", true);
			GuildWarsBattleLogGridItem _row = null;
			LobbyStart.RunUntil(() => (_row = Object.FindObjectOfType<GuildWarsBattleLogGridItem>()) != null);
			Assert.Contains("\"enemy_guild_index\":\"2\"", _session.Requests("requestGuildwarBattleHistory").Single());
			Assert.Equal("+0", LobbyStart.Text(_row._objectTotalScore));
			GuildWarsBattleLogAttackInfo _attack = _row._objectAttackInfos[0].GetComponent<GuildWarsBattleLogAttackInfo>();
			Assert.Equal("1.Elder", _attack._labelText.text);
			Assert.Equal("No attack", _row._objectAttackInfos[1].GetComponent<GuildWarsBattleLogAttackInfo>()._labelText.text);
			Assert.Equal("Attacks left " + (GuildWarManager.GetGuildwarMaxAttackCount() - 1) + "/" + GuildWarManager.GetGuildwarMaxAttackCount(), LobbyStart.Text(LobbyStart.Find<GuildWarsBattleLogMyTeamContain>()._objectAttackCount));
			_log.GetComponent<ModalWindow>().OnClose();
			Assert.Null(Object.FindObjectOfType<GuildWarsBattleLogWindow>());

			Object.FindObjectsOfType<GuildWarsCastle>().Single(_castle => _castle.GetComponentInChildren<GuildwarObjectAnimationPlay>().name.StartsWith("GuildWarsCastleEnemy")).OnClickShowInfo();
			GuildWarsCastleLogGridItem _castleLog = null;
			LobbyStart.RunUntil(() => (_castleLog = Object.FindObjectOfType<GuildWarsCastleLogGridItem>()) != null);
			Assert.Equal("local", _castleLog._labelname.text);
			Assert.True(_castleLog._objectDefenceSuccess.activeSelf);
			// The player's own castle logs the enemy guild master's attack, which it held.
			Object.FindObjectsOfType<GuildWarsCastle>().Single(_castle => !_castle.GetComponentInChildren<GuildwarObjectAnimationPlay>().name.StartsWith("GuildWarsCastleEnemy")).OnClickShowInfo();
			GuildWarsCastleInfoMyTeam _myTeam = null;
			LobbyStart.RunUntil(() => (_myTeam = Object.FindObjectOfType<GuildWarsCastleInfoMyTeam>()) != null && (_castleLog = _myTeam.GetComponentInChildren<GuildWarsCastleLogGridItem>()) != null);
			Assert.Equal("Elder", _castleLog._labelname.text);
			Assert.True(_castleLog._objectDefenceSuccess.activeSelf);
		}
	}
}
