using System.Linq;
using System.Net;
using System.Net.Sockets;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The challenge modes from the lobby: the challenge menu's mode links, each mode's window and
/// requests, its battle load and the clear reply applied.
/// </summary>
public class ChallengeTests
{
	/// <summary>The lobby's challenge button, then the mode link of that type in the menu it opens.</summary>
	static T OpenMode<T>() where T : Component
	{
		GameObject.Find("ChallengeButton").SendMessage("OnClick");
		LobbyStart.RunUntil(() => Object.FindObjectOfType<T>() != null);
		return LobbyStart.Find<T>();
	}

	/// <summary>Scene 7's ready window: once its first second (real time) has passed, the auto deck through its tip's OK, then start; the battle in longer frame steps until the clear request went (its reply follows).</summary>
	internal static void PlayBattle(Program.Session _session, string _clearEndpoint)
	{
		BattleReadyExtendWindow _ready = LobbyStart.AutoDeckOnReadyScreen();
		Assert.NotEqual(0, BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true));
		LobbyStart.TapWhenOn(_ready._objectMainButtonsByStart);
		LobbyStart.RunUntil(() => _session.Requests(_clearEndpoint).Count > 0, 60f);
	}

	/// <summary>The battle's result window once it shows, its OK, then the lobby's frames until the level change is over.</summary>
	internal static void ReturnToLobby()
	{
		LobbyStart.RunUntil(() => Object.FindObjectOfType<ResultWindow>() != null, 30f);
		EngineHost.RunFrames(30);
		LobbyStart.Find<ResultWindow>().OnClickOk();
		EngineHost.frameStep = 1f / 30f;
		LobbyStart.RunUntil(() => SceneManager.GetActiveScene().buildIndex == (int)LevelType.LT_LOBBY && !LoadingManager.IsNotChangeLevel(), 30f);
		EngineHost.RunFrames(10);
	}

	[Fact]
	public void WorldBoss_EntersFromTheMenu_ShowsTheBoss_AndPlaysItsBattleToTheClear()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			WorldBossModeButtonLink _link = OpenMode<WorldBossModeButtonLink>();
			// The menu's banner names the boss.
			Assert.Equal("Storm Giant", LobbyStart.Text(_link._objectBossName));
			_link.OnClickEnterWorldBoss();
			LobbyStart.RunUntil(() => _session.Requests("worldbossGroupList").Count > 0);
			Assert.Equal(40000, WorldBossManager.BossInfo.CurrentHealth);
			Assert.Equal(500, WorldBossManager.UserInfo.TotalPoint);
			// The window's info names the boss and its level, and shows the player's total points and the next grade's.
			WorldBossLobbyInfo _lobbyInfo = LobbyStart.Find<WorldBossLobbyInfo>();
			Assert.Equal(new[] { "Goblin Chief", "Lv.50", WorldBossManager.UserInfo.TotalPoint.ToString("n0"), "14,500" },
				new[] { _lobbyInfo._objectBossName, _lobbyInfo._objectBossLevel, _lobbyInfo._objectTotalPoint, _lobbyInfo._objectNextGradePoint }.Select(LobbyStart.Text));

			WorldBossModeWindow _window = LobbyStart.Find<WorldBossModeWindow>();
			_window.OnClickBossTraining();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<WorldBossTrainingWindow>() != null);
			Assert.Equal(2000, WorldBossManager.BossLabInfoList[0].WorldTopPoint);
			// Its list shows the table's four bosses (its view's four rows), each named; the chosen one, the first, focused.
			EngineHost.RunFrames(5);
			WorlBossTrainingGridItem[] _bosses = Object.FindObjectsOfType<WorlBossTrainingGridItem>();
			Assert.Equal(4, _bosses.Length);
			Assert.All(_bosses, _row => Assert.Equal("Goblin Chief", LobbyStart.Text(_row._objectBossName)));
			Assert.Equal(new[] { true, false, false, false }, _bosses.OrderByDescending(_row => _row.transform.localPosition.y).Select(_row => _row._objectFocus.activeSelf));
			LobbyStart.Find<WorldBossTrainingWindow>().GetComponent<ModalWindow>().OnClose();
			Assert.Null(Object.FindObjectOfType<WorldBossTrainingWindow>());
			_window.OnClickTopRanking();
			LobbyStart.RunUntil(() => WorldBossManager.GetWorldBossTopRankingDataList().Count == 2);
			LobbyStart.RunUntil(() => Object.FindObjectsOfType<WorldBossTopRankingGridItem>().Length == 2);
			// A row names its player with his points.
			LobbyStart.RunUntil(() => Object.FindObjectsOfType<WorldBossTopRankingGridItem>().Any(_row => LobbyStart.Text(_row._objectUserName) == "rival" && LobbyStart.Text(_row._objectScore) == "2,000"));
			_window.OnClickPointRefresh();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<WorldBossPointRefreshGridItem>() != null);
			// Its rows stay shown once the list has placed them: the table's seven milestones (more than its view's five rows).
			EngineHost.RunFrames(5);
			Assert.Equal(7, Object.FindObjectsOfType<WorldBossPointRefreshGridItem>().Length);
			System.Array.Find(Object.FindObjectsOfType<WorldBossPointRefreshGridItem>(), _row => _row._objectButton.activeSelf).OnClickRecive();
			LobbyStart.RunUntil(() => WorldBossManager.UserInfo.PointRewardCount == 1);

			int _points = WorldBossManager.UserInfo.TotalPoint;
			// The window's enter button (on: the boss has health left) enters its battle.
			LobbyStart.TapWhenOn(_window._objectEnterButton);
			LobbyStart.RunUntil(() => _session.Requests("worldbossBattleEnter").Count == 1 && BattlePlayManager.GetBattleModeType() == (int)BattleModeType.BATTLE_MODE_WORLD_BOSS);
			PlayBattle(_session, "worldbossBattleClear");
			Assert.Single(_session.Requests("worldbossBattleStart"));
			// The battle's title names the boss.
			Assert.Equal("Storm Giant", LobbyStart.Find<GameWidgetMain>()._labelModeName.text);
			// The point detail lists the deck's characters, each with its points.
			LobbyStart.Find<GameWidgetMainWorldBoss>().OnClickPointDetailInfo();
			WorldBossCharPointDetailItem[] _details = Object.FindObjectsOfType<WorldBossCharPointDetailItem>();
			Assert.Equal(BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true), _details.Length);
			Assert.All(_details, _item => Assert.NotEqual("", LobbyStart.Text(_item._objectCharName)));
			Assert.Equal("Each hero's points are its default points plus the points it earned in this battle.", LobbyStart.Text(LobbyStart.Find<WorldBossCharPointDetailWindow>()._objectDescText));
			LobbyStart.RunUntil(() => WorldBossManager.BossInfo.CurrentHealth == 39200);
			// The clear sent the battle's points with the default point, and the player's total grows by them.
			int _sent = int.Parse(new JSONObject(_session.Requests("worldbossBattleClear")[0]).GetField("play_point").str);
			Assert.Equal(WorldBossManager.PlayPoint + WorldBossManager.DefaultPoint, _sent);
			Assert.Equal(_points + _sent, WorldBossManager.UserInfo.TotalPoint);

			// After the battle the lobby reopens the world boss window.
			ReturnToLobby();
			Assert.True(LobbyStart.Find<WorldBossModeWindow>().gameObject.activeInHierarchy);
		}
	}

	/// <summary>
	/// The world boss window's row of today's plays (each play's number and points, the next play marked), its reward
	/// list's mission tab (the mission's and the finish's rewards), and in its battle the boss's battle info: its health
	/// left and its rate, the health counting down as the battle's points come.
	/// </summary>
	[Fact]
	public void WorldBoss_MyPointsMissionRewardsAndBattleInfo_ReadThePlaysAndTheBoss()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			OpenMode<WorldBossModeButtonLink>().OnClickEnterWorldBoss();
			LobbyStart.RunUntil(() => _session.Requests("worldbossHistory").Count > 0 && Object.FindObjectsOfType<WorldBossMyPointItem>().Length == 3);
			WorldBossMyPointItem[] _plays = Object.FindObjectsOfType<WorldBossMyPointItem>();
			Assert.Equal(new[] { "1 times 500", "2 times 0", "3 times 0" }, _plays.Select(_play => LobbyStart.Text(_play._objectPlayCount) + " " + LobbyStart.Text(_play._objectPoint)));
			Assert.Equal(new[] { true, false, false }, _plays.Select(_play => _play._objectFocus.activeSelf));

			WorldBossModeWindow _window = LobbyStart.Find<WorldBossModeWindow>();
			_window.OnClickRewardList();
			_window._objectRewardListWindow.GetComponent<TabWindow>()._objectButtonList[2].SendMessage("OnPress", true);
			WorldBossMissionRewardContain _mission = LobbyStart.Find<WorldBossMissionRewardContain>();
			Assert.Equal(new[] { "Gold 100 pcs", "Gold 100 pcs" }, new[] { _mission._objectMissionRewardText, _mission._objectFinishRewardText }.Select(LobbyStart.Text));
			Assert.NotNull(_mission._transformMissionReward.GetComponentInChildren<CurrencyIcon>());
			_window._objectRewardListWindow.GetComponent<ModalWindow>().OnClose();

			_window.OnClickBattleEnter();
			WorldBossBattleInfoContain _info = null;
			LobbyStart.RunUntil(() => (_info = Object.FindObjectOfType<WorldBossBattleInfoContain>()) != null && LobbyStart.Text(_info._objectRemainPoint) != "", 30f);
			Assert.Equal(new[] { "40000", "80%" }, new[] { _info._objectRemainPoint, _info._objectProgressRate }.Select(LobbyStart.Text));
			PlayBattle(_session, "worldbossBattleClear");
			LobbyStart.RunUntil(() => LobbyStart.Text(_info._objectRemainPoint) == (40000 - WorldBossManager.PlayPoint).ToString());
			// The hits' points popped up over the battle's total ("+448").
			Assert.Contains(LobbyStart.Find<GameWidgetMainWorldBoss>()._objectTotalPointContain.GetComponentsInChildren<BattlePointObject>(true), _popUp => System.Text.RegularExpressions.Regex.IsMatch(LobbyStart.Text(_popUp._objectPointText), "^\\+[1-9][0-9]*$"));
			Assert.True(WorldBossManager.PlayPoint > 0);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	[Fact]
	public void Escort_EntersFromTheMenu_ShowsTheMap_AndBattlesTwoPointsInTurn()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			OpenMode<EscortMenuButtonLink>().OnClick();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<EscortMapManager>() != null);
			Assert.Single(_session.Requests("escortBattleData"));
			Assert.Equal(2, EscortBattleManager.GetProgressStage());
			// The map names its points; the safe zone's and the fortress's boxes show the escort gold they pay (the fortress twice).
			EscortMapObjectItem[] _points = Object.FindObjectsOfType<EscortMapObjectItem>();
			Assert.Equal(new[] { "Camp", "Outpost", "Watchtower", "Safe zone", "Fortress" }, _points.Select(_point => LobbyStart.Text(_point._objectPointIndex.activeSelf ? _point._objectPointIndex : _point._objectPointType)));
			Assert.Equal(new[] { "50", "100" }, _points.Where(_point => _point._objectTextBox.activeSelf).Select(_point => _point._objectTextBox.GetComponent<EscortSafeZoneRewardInfoBox>()._objectEscortGoldValue.text));

			LobbyStart.Find<EscortInformationWindow>().OnClickEscortBattleStart();
			LobbyStart.RunUntil(() => BattlePlayManager.GetBattleModeType() == (int)BattleModeType.BATTLE_MODE_ESCORT);
			// The point's raiders: a team generated from the escort's formation and its characters.
			BattlePlayData _enemy = BattlePlayManager.GetEnemyPlayData();
			Assert.Equal("Raiders of the Outpost", _enemy.GetID());
			Assert.Equal(3, _enemy.GetDeckCharDataCount(true));
			PlayBattle(_session, "escortBattleClear");
			// The won clear sends the health that the escort target had left, and the map shows it.
			int _targetHealth = int.Parse(new JSONObject(_session.Requests("escortBattleClear")[0]).GetField("escort_target_hp").str);
			Assert.InRange(_targetHealth, 1, 1000);
			Assert.Equal((int)BattlePlayManager.GetOwnerPlayData().GetEscortTargetChar().GetCurrentHealth(), _targetHealth);
			Assert.True(_targetHealth < BattlePlayManager.GetOwnerPlayData().GetEscortTargetChar().GetMaxHealth());
			LobbyStart.RunUntil(() => EscortBattleManager.GetProgressStage() == 3);
			Assert.Equal(_targetHealth, EscortBattleManager.GetTargetCurrentHealth());

			// The lobby reopens the escort window, whose start battles the next point.
			ReturnToLobby();
			Assert.StartsWith(_targetHealth + "/", LobbyStart.Find<EscortInformationWindow>()._labelEscortHlethText.text);
			LobbyStart.Find<EscortInformationWindow>().OnClickEscortBattleStart();
			PlayBattle(_session, "escortBattleClear");
			LobbyStart.RunUntil(() => _session.Requests("escortBattleClear").Count == 2 && EscortBattleManager.GetProgressStage() == 4, 60f);
			Assert.Equal(2, _session.Requests("escortBattleStart").Count);
			// Back at the map, the start button names the next point, the safe zone.
			ReturnToLobby();
			Assert.Equal("Safe zone", LobbyStart.Find<EscortInformationWindow>()._labelBattleStartButton.text);
		}
	}

	/// <summary>
	/// The party raid's ready screen: its refresh asks for the party's state, then counts its cool time down on its label,
	/// and a tap meanwhile is refused; its wave arrows show the waves to come.
	/// </summary>
	[Fact]
	public void PartyRaid_ReadyScreensRefreshAsksForThePartyAndWaitsItsCoolTime()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			OpenMode<PartyRaidModeButtonLink>().OnClickEnter();
			LobbyStart.RunUntil(() => PartyRaidManager.GetJoinablePartyInvenBasicList().Count == 1);
			LobbyStart.Find<PartyRaidPublicTabContain>().OnClickCreateParty();
			LobbyStart.Find<PartyRaidCreateWindow>().OnClickCreate();
			PartyRaidPartyInfoButtonContainer _buttons = null;
			LobbyStart.RunUntil(() => (_buttons = Object.FindObjectOfType<PartyRaidPartyInfoButtonContainer>()) != null && _buttons._objectBattleEnterButton.activeSelf);
			_buttons.OnClickBattleEnter();
			BattleReadyExtendPartyRaidRefresh _refresh = null;
			LobbyStart.RunUntil(() => (_refresh = Object.FindObjectOfType<BattleReadyExtendPartyRaidRefresh>()) != null, 30f);

			_refresh.OnClickPartyRaidRefresh();
			LobbyStart.RunUntil(() => LobbyStart.Text(_refresh._objectRefreshButtonText) == "5s");
			Assert.Contains("\"party_index\":\"101\"", _session.Requests("partyRaidRefresh").Single());
			_refresh.OnClickPartyRaidRefresh();
			MessageBox _box = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();
			LobbyStart.RunUntil(() => _box.gameObject.activeInHierarchy);
			Assert.Equal("Please wait a moment and try again.", _box._labelMent.text);
			Assert.Single(_session.Requests("partyRaidRefresh"));

			// The wave arrows show the dungeon's waves (3 at its level), no arrow past the first or the last; the start button
			// starts only the wave in play.
			GameWidgetPartyRaid _raid = LobbyStart.Find<GameWidgetPartyRaid>();
			BoxCollider _start = _raid._objectBattleReadyExtendStartButton.GetComponent<BoxCollider>();
			LobbyStart.RunUntil(() => _start.enabled);
			System.Func<string> _shown = () => LobbyStart.Text(_raid._objectWaveText) + "/" + PartyRaidManager.CurrentUIDisplayWave;
			Assert.Equal("Wave 1/1", _shown());
			_raid._objectPrevWaveArrow.SendMessage("OnClick");
			Assert.Equal("Wave 1/1", _shown());
			_raid._objectNextWaveArrow.SendMessage("OnClick");
			_raid._objectNextWaveArrow.SendMessage("OnClick");
			Assert.Equal("Wave 3/3", _shown());
			_raid._objectNextWaveArrow.SendMessage("OnClick");
			Assert.Equal("Wave 3/3", _shown());
			Assert.False(_start.enabled);
			_raid._objectBattleReadyExtendStartButton.SendMessage("OnClick");
			_raid._objectPrevWaveArrow.SendMessage("OnClick");
			_raid._objectPrevWaveArrow.SendMessage("OnClick");
			Assert.Equal("Wave 1/1", _shown());
			Assert.True(_start.enabled);
			LobbyStart.UntilAnswered();
			Assert.Empty(_session.Requests("partyRaidBattleStart"));
		}
	}

	/// <summary>The castle's row that shows that floor (rows stand a row's size apart, floor 1 at the bottom).</summary>
	static DevilCastleGridItem FloorRow(int _floor)
	{
		return System.Array.Find(Object.FindObjectsOfType<DevilCastleGridItem>(),
			_row => Mathf.RoundToInt(_row.transform.localPosition.y / _row.transform.parent.GetComponent<UIWrapContent>().itemSize) == _floor - 1);
	}

	/// <summary>A floor row's tap (after the half second the list waits between two taps), then frames while the list moves to it and the floor's info shows it.</summary>
	static void FocusFloor(int _floor)
	{
		System.DateTime _start = System.DateTime.Now;
		LobbyStart.RunUntil(() => (System.DateTime.Now - _start).TotalSeconds > 0.7);
		FloorRow(_floor).OnClickMoveShortCut();
		EngineHost.RunFrames(60);
	}

	[Fact]
	public void DevilCastle_PlaysFloorsOneAndTwo_WithFloorThreeLocked_AndClaimsAFloorsScoreRewardOnce()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			OpenMode<DevilCastleModeButtonLink>().OnClickEnterCastle();
			LobbyStart.RunUntil(() => _session.Requests("selectCastleTopData").Count > 0 && FloorRow(1) != null);
			Assert.Single(_session.Requests("selectCastleList"));
			Assert.Equal(0, UserDataManager.UserData.DevilCastleClearStage);
			// Floor 1's score tooltip opens and closes; the top user's info opens his card, and his deck's one hero (1011) the
			// card of that hero; an empty icon takes no tap.
			LobbyStart.Find<DevilCastleRewardInfo>().OnClickScoreTooltip();
			LobbyStart.Find<DevilCastleScoreTooltip>().OnClickClose();
			Assert.Null(Object.FindObjectOfType<DevilCastleScoreTooltip>());
			DevilCastleTopUserInfo _topUser = LobbyStart.Find<DevilCastleTopUserInfo>();
			LobbyStart.RunUntil(() => _topUser._objectTopUserInfo.activeSelf);
			_topUser.OnClickUserInfo();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<PlayerInfoCardWindow>() != null && _session.Requests("selectOtherUserData").Count > 0);
			Assert.Contains("\"user_index\":\"2\"", _session.Requests("selectOtherUserData").Last());
			LobbyStart.Find<PlayerInfoCardWindow>().GetComponent<ModalWindow>().OnClose();
			DevilCastleDeckCharIconButton[] _deckIcons = _topUser.GetComponentsInChildren<DevilCastleDeckCharIconButton>();
			Assert.Equal(new[] { true, false, false, false, false }, _deckIcons.Select(_icon => _icon._objectCharIcon.activeSelf));
			_deckIcons[1].SendMessage("OnClick");
			Assert.Null(Object.FindObjectOfType<CharCardSimpleWindow>());
			_deckIcons[0].SendMessage("OnClick");
			CharCardSimpleWindow _heroCard = LobbyStart.Find<CharCardSimpleWindow>();
			Assert.Equal(CharInfoData.GetCharBasicByCode(1011)._name, _heroCard._objectCharacterViewer.GetComponent<CharacterViewer>()._objectView.GetComponent<CharDisplay>()._labelName.text);
			_heroCard.GetComponent<ModalWindow>().OnClose();

			FloorRow(1).OnClickFriendList();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<DevilCastleFriendWindow>() != null);
			Assert.Single(FriendManager.GetFriendListByDevilCastleStage(0));
			LobbyStart.RunUntil(() => Object.FindObjectOfType<DevilCastleFriendGridItem>() != null);
			Assert.Equal("rival", LobbyStart.Text(LobbyStart.Find<DevilCastleFriendGridItem>()._objectUserName));

			LobbyStart.Find<DevilCastleRewardInfo>().OnClickEnterCastle();
			LobbyStart.RunUntil(() => BattlePlayManager.GetBattleModeType() == (int)BattleModeType.BATTLE_MODE_DEVIL_CASTLE);
			// The ready screen, once its first second has passed: five heroes placed by hand (the Magic one, 3, on cell 2, the
			// 5-star one, 30, on cell 4); a press on a placed hero (its highlight pulses); the deck-out button, whose press then
			// takes the Magic hero out.
			BattleReadyExtendWindow _ready = null;
			LobbyStart.RunUntil(() => (_ready = Object.FindObjectOfType<BattleReadyExtendWindow>()) != null && _ready._objectMainButtons.activeInHierarchy, 30f);
			System.DateTime _opened = System.DateTime.Now;
			LobbyStart.RunUntil(() => (System.DateTime.Now - _opened).TotalSeconds > _ready._customDeckChangeLimitSeconds);
			BattleReadyExtendCharInven _list = LobbyStart.CharList(_ready);
			uint[] _heroes = { 5, 2, 3, 4, 30 };
			for (int i = 0; i < _heroes.Length; i++)
			{
				LobbyStart.PlaceOnCell(_list, _heroes[i], i);
			}
			Assert.Equal(5, BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true));
			// The condition icons (the clear's, then terms 1-3: no Magic heroes, heroes of 4 stars or less, 4 heroes or fewer), all unmet.
			GameWidgetDevilCastleIcon[] _icons = LobbyStart.Find<GameWidgetMainDevilCastle>()._transformDevilIcons.Select(_place => _place.GetComponentInChildren<GameWidgetDevilCastleIcon>()).ToArray();
			Assert.Equal(new[] { "Floor clear", "No Magic heroes", "Heroes of 4★ or less", "4 heroes or fewer" }, _icons.Select(_icon => LobbyStart.Text(_icon._objectTitle)));
			Assert.Equal(new[] { true, false, false, false }, _icons.Select(_icon => _icon._objectActive.activeSelf));
			LobbyStart.TouchCell(2, false);
			EngineHost.RunFrames(90);
			LobbyStart.TouchCell(2, true);
			Assert.Equal(5, BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true));
			LobbyStart.Find<BattleReadyExtendDeckOutButton>().OnPressButton();
			LobbyStart.TouchCell(2, false);
			LobbyStart.TouchCell(2, true);
			EngineHost.RunFrames(2);
			Assert.Equal(4, BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true));
			Assert.DoesNotContain(BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList(), _char => _char.GetChar() != null && _char.GetChar()._type == (int)CharType.CT_MAGIC);
			// Terms 1 and 3 are met now (4 heroes, the count left 0); term 2 not, by the 5-star hero.
			Assert.Equal(new[] { true, true, false, true }, _icons.Select(_icon => _icon._objectActive.activeSelf));
			Assert.Equal("0", LobbyStart.Text(_icons[3]._objectCount));
			// The widget's reward info names the floor played, and closes.
			LobbyStart.Find<GameWidgetMainDevilCastle>().OnClickRewardInfo();
			DevilCastleRewardInfo _battleInfo = LobbyStart.Find<DevilCastleRewardInfo>();
			Assert.Equal("Devil castle Floor 1", LobbyStart.Text(_battleInfo._objectTitle));
			_battleInfo.OnClickClose();
			EngineHost.frameStep = 0.2f;
			_ready.OnMainButtonsByStartClick();
			LobbyStart.RunUntil(() => _session.Requests("castleStageClear").Count > 0, 60f);
			Assert.Single(_session.Requests("castleStageStart"));
			// The clear sent terms 1 and 3 met, term 2 not (its reply's rewards mark them so on floor 1's card, below).
			Assert.Contains("\"special_condition1\":\"1\",\"special_condition2\":\"0\",\"special_condition3\":\"1\"", _session.Requests("castleStageClear")[0]);
			LobbyStart.RunUntil(() => UserDataManager.UserData.DevilCastleClearStage == 1);
			Assert.Equal(new JSONObject(_session.Requests("castleStageClear")[0]).GetField("castle_clear_point").str, DevilCastleManager.GetCastleInvenBasic(1)._castleClearScore.ToString());

			// Back in the castle: the rows show their floors; floor 2 is open, floor 3 locked.
			ReturnToLobby();
			LobbyStart.RunUntil(() => FloorRow(3) != null);
			Assert.Equal(new[] { "1", "2", "3" }, new[] { 1, 2, 3 }.Select(_floor => LobbyStart.Text(FloorRow(_floor)._objectFloor)));
			Assert.True(FloorRow(2)._objectActive.activeSelf);
			Assert.False(FloorRow(3)._objectActive.activeSelf);
			// Floor 3's info: its title and score, and the caution in place of the enter button.
			DevilCastleRewardInfo _info = LobbyStart.Find<DevilCastleRewardInfo>();
			FocusFloor(3);
			Assert.True(_info._objectCaution.activeSelf);
			Assert.False(_info._objectEnterButton.activeSelf);
			Assert.Equal("Devil castle Floor 3", LobbyStart.Text(_info._objectTitle));
			Assert.StartsWith("0", LobbyStart.Text(_info._objectScore));

			// Floor 1's card: its reward items, each with its condition (the special terms' hero type, stars and count), and its top player.
			FocusFloor(1);
			DevilCastleRewardInfoItem[] _items = _info._transformRewardInfoItems.Select(_item => _item.GetComponentInChildren<DevilCastleRewardInfoItem>()).ToArray();
			Assert.Equal(new[] { "Clear reward", "Special reward 1", "Special reward 2", "Special reward 3" }, _items.Select(_item => LobbyStart.Text(_item._objectTitle)));
			Assert.Equal("Clear the floor.", LobbyStart.Text(_items[0]._objectCondition));
			Assert.Equal("Win with no Magic heroes.", LobbyStart.Text(_items[1]._objectCondition));
			Assert.Equal("Win with heroes of 4★ or less.", LobbyStart.Text(_items[2]._objectCondition));
			Assert.Equal("Win with 4 heroes or fewer.", LobbyStart.Text(_items[3]._objectCondition));
			// The terms the clear met are marked earned.
			Assert.Equal(new[] { true, false, true }, _items.Skip(1).Select(_item => _item._objectGetIcon.activeSelf));
			// The clear reward's box icon (its row gave it the box's index): its tap opens that box's card.
			LobbyStart.TapIcon(_items[0], 1);
			GameObject _viewer = FindObjectManager.instance.GetObject("ViewerCardWindow");
			Assert.True(_viewer.activeInHierarchy);
			Assert.Contains("Hero Box", _viewer.GetComponentInChildren<RandomBoxViewer>()._labelTitle.text);
			_viewer.GetComponent<ViewerCardWindow>().OnClose();
			DevilCastleTopUserInfo _top = LobbyStart.Find<DevilCastleTopUserInfo>();
			DevilCastleTopUserBasic _topBasic = DevilCastleManager.GetCastleTopUserBasic(1);
			Assert.Equal(_topBasic._clearScore.ToString(), LobbyStart.Text(_top._objectScore));
			Assert.Equal(GamePlayerInfoManager.GetPlayerInfoCardByIndex(_topBasic._ownerIndex).GetPlayerName(), LobbyStart.Text(_top._objectUserName));
			// Floor 1's score reward (the window titled with the floor): the three tiers that the clear's score reached are claimed
			// at once, and a second tap asks no more.
			_info.OnClickScoreRewardPopup();
			DevilCastleScoreRewardInfo _scoreReward = LobbyStart.Find<DevilCastleScoreRewardInfo>();
			Assert.Equal("Devil castle Floor 1 Score Reward", LobbyStart.Text(_scoreReward._objectTitle));
			// Its score tiers, each its goal.
			Assert.Equal(new[] { "100 points", "2000 points", "3000 points" }, _scoreReward._transformScoreRewardInfoItems.Select(_item => LobbyStart.Text(_item.GetComponentInChildren<DevilCastleScoreRewardInfoItem>()._objectTitle)));
			// The score the clear sent reached all three: each row shows its reward ready (the reply claims the three).
			Assert.All(_scoreReward._transformScoreRewardInfoItems.Select(_item => _item.GetComponentInChildren<DevilCastleScoreRewardInfoItem>()), _row => Assert.True(_row._objectFocus.activeSelf && !_row._objectGetIcon.activeSelf));
			_scoreReward._objectRewardButton.SendMessage("OnClick");
			LobbyStart.RunUntil(() => DevilCastleManager.GetCastleInvenBasic(1)._getScoreRewardCount == 3);
			_scoreReward._objectRewardButton.SendMessage("OnClick");
			EngineHost.RunFrames(30);
			Assert.Contains("\"stage_index\":\"1\"", Assert.Single(_session.Requests("castleReward")));
			_scoreReward.OnClickClose();

			FocusFloor(2);
			_info.OnClickEnterCastle();
			PlayBattle(_session, "castleStageClear");
			LobbyStart.RunUntil(() => UserDataManager.UserData.DevilCastleClearStage == 2, 60f);
			Assert.Contains("\"stage_index\":\"2\"", _session.Requests("castleStageStart")[1]);
			// The auto deck (five heroes, a Magic one and a 5-star one among them) misses every term.
			Assert.Contains("\"special_condition1\":\"0\",\"special_condition2\":\"0\",\"special_condition3\":\"0\"", _session.Requests("castleStageClear")[1]);
		}
	}

	/// <summary>The public tab's quick join (party 102), the join's box closed, then its window's battle entry.</summary>
	static void QuickJoinAndEnter()
	{
		LobbyStart.Find<PartyRaidPublicTabContain>().OnClickQuickJoinParty();
		PartyRaidPartyInfoButtonContainer _buttons = null;
		LobbyStart.RunUntil(() => PartyRaidManager.CurrentPartyIndex == 102 && (_buttons = Object.FindObjectOfType<PartyRaidPartyInfoButtonContainer>()) != null && _buttons._objectBattleEnterButton.activeInHierarchy);
		FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>().OnOk();
		LobbyStart.TapWhenOn(_buttons._objectBattleEnterButton);
	}

	/// <summary>
	/// Past the list's cool time, the public tab's refresh, which opens the player's own party (at the progress given, if one is),
	/// then its window's battle entry.
	/// </summary>
	static void RefreshAndEnterOwnParty(string _progress = null)
	{
		LobbyStart.RunUntil(() => PartyRaidManager.RefreshCoolTime == 0, 20f);
		LobbyStart.Find<PartyRaidPublicTabContain>().OnClickRefresh();
		PartyRaidPartyInfoButtonContainer _buttons = null;
		LobbyStart.RunUntil(() => (_buttons = Object.FindObjectOfType<PartyRaidPartyInfoButtonContainer>()) != null && _buttons._objectBattleEnterButton.activeInHierarchy
			&& (_progress == null || LobbyStart.Text(LobbyStart.Find<PartyRaidPartyInfoWindow>()._objectProgressRate) == _progress));
		LobbyStart.TapWhenOn(_buttons._objectBattleEnterButton);
	}

	/// <summary>The party raid's ready screen played with its deck cut to one hero, which clears below full: the clear it sent.</summary>
	internal static JSONObject ClearWithOneHero(Program.Session _session, BattleReadyExtendWindow _ready)
	{
		int _sent = _session.Requests("partyRaidBattleClear").Count;
		LobbyStart.CharList(_ready);
		for (int i = 0; i < 4; i++)
			LobbyStart.TakeOffFirstHero();
		LobbyStart.TapWhenOn(_ready._objectMainButtonsByStart);
		LobbyStart.RunUntil(() => _session.Requests("partyRaidBattleClear").Count == _sent + 1, 60f);
		return new JSONObject(_session.Requests("partyRaidBattleClear")[_sent]);
	}

	/// <summary>The history tab's party row that shows, or null.</summary>
	static PartyRaidPartyGridItem HistoryRow()
	{
		return System.Array.Find(Object.FindObjectsOfType<PartyRaidPartyGridItem>(), _item => _item.transform.parent.name == "HistoryPartyList" && _item._objectEnable.activeSelf);
	}

	/// <summary>The reward window's member slots that show, each as its name and damage, in order.</summary>
	static IOrderedEnumerable<string> RewardSlots()
	{
		return System.Array.FindAll(Object.FindObjectsOfType<PartyRaidRewardMemberSlot>(), _slot => _slot._objectActiveGroup.activeSelf).Select(_slot => LobbyStart.Text(_slot._objectMemberName) + " " + LobbyStart.Text(_slot._objectDamageText)).OrderBy(_text => _text);
	}

	/// <summary>The raid window's history tab pressed again (its public tab, then its own): once the history asked so is answered, it lists no party.</summary>
	static void HistoryTabListsNoParty(Program.Session _session)
	{
		GameObject[] _tabs = LobbyStart.Find<PartyRaidModeWindow>().GetComponent<TabWindow>()._objectButtonList;
		int _histories = _session.Requests("selectPartyRaidHistoryDataList").Count;
		_tabs[(int)PartyListTabType.PLTT_PUBLIC].SendMessage("OnPress", true);
		_tabs[(int)PartyListTabType.PLTT_HISTORY].SendMessage("OnPress", true);
		LobbyStart.RunUntil(() => _session.Requests("selectPartyRaidHistoryDataList").Count == _histories + 1);
		LobbyStart.UntilAnswered();
		GameObject _empty = LobbyStart.Find<PartyRaidHistoryTabContain>()._objectItemGrid.GetComponent<PartyRaidPartyList>()._objectEmptyMessage;
		Assert.True(_empty.activeSelf);
		Assert.Equal("No party history.", LobbyStart.Text(_empty));
	}

	/// <summary>The names that the party window's member slots show, in order.</summary>
	static IOrderedEnumerable<string> MemberNames()
	{
		return System.Array.FindAll(Object.FindObjectsOfType<PartyRaidMemberInfoItem>(), _item => _item._objectMemberName.activeInHierarchy).Select(_item => LobbyStart.Text(_item._objectMemberName)).OrderBy(_name => _name);
	}

	/// <summary>
	/// The party raid's entry, its public tab asking for the list (no refresh cool time runs at a test's start); then frames
	/// until the list's party shows. Returns a clock started before the list was asked (the new cool time starts at its reply,
	/// later).
	/// </summary>
	static System.Diagnostics.Stopwatch EnterPartyRaidList()
	{
		System.Diagnostics.Stopwatch _sinceAsked = System.Diagnostics.Stopwatch.StartNew();
		OpenMode<PartyRaidModeButtonLink>().OnClickEnter();
		LobbyStart.RunUntil(() => PartyRaidManager.GetJoinablePartyInvenBasicList().Count == 1);
		return _sinceAsked;
	}

	[Fact]
	public void PartyRaid_CreatesAPartyFromTheMenu_ShowsItsMembers_BansOne_AndPlaysItsBattleToTheClear()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			System.Diagnostics.Stopwatch _sinceListAsked = EnterPartyRaidList();
			// The raid's guide shows beside its help, with the public tab's line.
			Assert.StartsWith("npc1_6", LobbyStart.Find<PartyRaidNpcContainer>()._objectNpc.transform.GetChild(0).name);
			Assert.Equal("Join a party or make your own, and take on the dungeon together.", LobbyStart.Find<PartyRaidNpcContainer>()._contentLabel.text);
			// The window's history asked after its fade (the lobby asked once) before the party is made: it lists no party of his (one
			// asked after the make would list it as his, which keeps it out of the public list that the window keeps below).
			LobbyStart.RunUntil(() => _session.Requests("selectPartyRaidHistoryDataList").Count == 2);

			// The new party's window names the party and its dungeon, and so does its own window once made.
			LobbyStart.Find<PartyRaidPublicTabContain>().OnClickCreateParty();
			PartyRaidCreateWindow _create = LobbyStart.Find<PartyRaidCreateWindow>();
			Assert.Equal(new[] { "Brave party", "Sunken Ruins" }, new[] { LobbyStart.Text(_create._objectPartyName), LobbyStart.Text(_create._objectDungeonName) });
			// The level's right arrow: Hard, with its success and fail boxes.
			_create.OnClickDungeonLevelMoveRight();
			Assert.Equal("Hard", LobbyStart.Text(_create._objectDungeonLevelText));
			Assert.All(new[] { _create._transformSuccessRewardIcon, _create._transformFailRewardIcon }, _place => Assert.True(_place.GetChild(0).gameObject.activeSelf));
			_create.OnClickCreate();
			PartyRaidPartyInfoButtonContainer _buttons = null;
			LobbyStart.RunUntil(() => (_buttons = Object.FindObjectOfType<PartyRaidPartyInfoButtonContainer>()) != null && _buttons._objectBattleEnterButton.activeSelf);
			PartyRaidPartyInfoWindow _info = LobbyStart.Find<PartyRaidPartyInfoWindow>();
			Assert.Contains("\"dungeon_level\":\"2\"", _session.Requests("createPartyRaid").Single());
			Assert.Equal(new[] { "Brave party", "Sunken Ruins", "Hard", "0%" }, new[] { _info._objectPartyName, _info._objectTitle, _info._objectDungeonLevel, _info._objectProgressRate }.Select(LobbyStart.Text));
			// Its level in Hard's colour.
			Assert.Equal(new Color(1f, 0.85f, 0.4f), _info._objectDungeonLevel.GetComponent<UILabel>().gradientTop);
			Assert.Equal(101u, PartyRaidManager.CurrentPartyIndex);
			Assert.Null(Object.FindObjectOfType<PartyRaidCreateWindow>());
			Assert.Single(_session.Requests("selectPartyRaidUserDataList"));
			Assert.Equal(2, System.Array.FindAll(Object.FindObjectsOfType<PartyRaidMemberInfoItem>(), _item => _item._objectMemberInfo.activeSelf).Length);
			// Its empty slots show no name: those shown are its two members'.
			Assert.Equal(new[] { "local", "rival" }, MemberNames());
			// The player leads it: a member is banned after the box's yes (the members asked again, without him).
			PartyRaidMemberInfoItem _rival = System.Array.Find(Object.FindObjectsOfType<PartyRaidMemberInfoItem>(), _item => _item._objectMemberName.activeInHierarchy && LobbyStart.Text(_item._objectMemberName) == "rival");
			EngineHost.RunFrames(30);
			Assert.True(_rival._objectBanButton.activeSelf);
			_rival.OnClickBanMember();
			MessageBox _box = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();
			LobbyStart.RunUntil(() => _box.gameObject.activeInHierarchy);
			Assert.Equal("Remove rival from the party?", _box._labelMent.text);
			_box.OnOk();
			LobbyStart.RunUntil(() => _session.Requests("selectPartyRaidUserDataList").Count == 2);
			Assert.Contains("\"party_index\":\"101\",\"owner_index\":\"2\"", Assert.Single(_session.Requests("banPartyRaid")));
			LobbyStart.UntilAnswered();
			Assert.Equal(new[] { "local" }, MemberNames());

			int _playCount = UserDataManager.DailyData.GetPartyRaidPlayCount();
			LobbyStart.TapWhenOn(_buttons._objectBattleEnterButton);
			LobbyStart.RunUntil(() => BattlePlayManager.GetBattleModeType() == (int)BattleModeType.BATTLE_MODE_PARTY_RAID);
			Assert.Single(_session.Requests("partyRaidEnter"));
			// The battle's raid widget names the dungeon and the party's level, and the wave to play.
			GameWidgetPartyRaid _raidWidget = null;
			LobbyStart.RunUntil(() => (_raidWidget = Object.FindObjectOfType<GameWidgetPartyRaid>()) != null && LobbyStart.Text(_raidWidget._objectWaveText) != "", 30f);
			Assert.Equal(new[] { "Sunken Ruins", "Hard", "Wave 1" }, new[] { _raidWidget._objectDungeonName, _raidWidget._objectDungeonLevel, _raidWidget._objectWaveText }.Select(LobbyStart.Text));
			// Longer frames, so the battle and its result mostly fit in the list's refresh cool time (a wall clock's 15 s) below.
			EngineHost.frameStep = 0.2f;
			PlayBattle(_session, "partyRaidBattleClear");
			// The battle's start hid the ready screen's wave and progress with their panels, so no wave but the battle's own shows.
			Assert.False(_raidWidget._objectWaveText.activeInHierarchy || _raidWidget._objectProgressRate.activeInHierarchy);
			Assert.Single(_session.Requests("partyRaidBattleStart"));
			// The progress sent is the share of the dungeon's health taken (0-100).
			int _sent = int.Parse(new JSONObject(_session.Requests("partyRaidBattleClear")[0]).GetField("progress").str);
			Assert.InRange(_sent, 0, 100);
			LobbyStart.RunUntil(() => BattlePlayManager.GetPartyInvenBasic().ProgressRate == _sent);
			PartyRaidResultProgress _progress = null;
			LobbyStart.RunUntil(() => (_progress = Object.FindObjectOfType<PartyRaidResultProgress>()) != null, 30f);
			// The result shows the dungeon's level (the party's, created at Hard) and the party's progress, as the clear sent it.
			Assert.Equal(new[] { "Sunken Ruins", "Hard", _sent + "%" }, new[] { LobbyStart.Text(_progress._objectDungeonName), LobbyStart.Text(_progress._objectDungeonLevel), LobbyStart.Text(_progress._objectProgressRate) });
			Assert.Equal(_playCount - 1, UserDataManager.DailyData.GetPartyRaidPlayCount());

			// The lobby reopens the raid window. Within the list's refresh cool time the public list shows, from the list it
			// kept, the listed party and the player's own (no longer current after its battle); past it (a busy machine's
			// battle) the window asks the list again and shows the party it lists. Kept only if the cool time was left before
			// the return; asked again only if the list's request is 15 s or more behind.
			bool _coolTimeOver = PartyRaidManager.RefreshCoolTime == 0;
			ReturnToLobby();
			PartyRaidPartyGridItem[] _rows = null;
			LobbyStart.RunUntil(() => (_rows = System.Array.FindAll(LobbyStart.Find<PartyRaidModeWindow>().GetComponentsInChildren<PartyRaidPartyGridItem>(), _row => _row._objectEnable.activeSelf)).Length > 0);
			bool _askedAgain = _session.Requests("selectPartyRaidDataList").Count == 2;
			Assert.True(_askedAgain || !_coolTimeOver);
			Assert.True(!_askedAgain || _sinceListAsked.Elapsed.TotalSeconds >= 15);
			Assert.Equal(_askedAgain ? 1 : 2, _rows.Length);
			Assert.All(_rows, _row => Assert.Equal("Brave party", LobbyStart.Text(_row._objectPartyName)));
			// Kept, the player's own row (at the clear's progress) opens the party as its clear left it: that progress and the wave it ended at.
			if (!_askedAgain)
			{
				System.Array.Find(_rows, _row => LobbyStart.Text(_row._objectProgressRate) == _sent + "%").OnClickPartyInfo();
				LobbyStart.RunUntil(() => _session.Requests("selectPartyRaidData").Count == 2);
				LobbyStart.UntilAnswered();
				Assert.Equal(new[] { _sent + "%", "Wave " + new JSONObject(_session.Requests("partyRaidBattleClear")[0]).GetField("end_wave").str }, new[] { LobbyStart.Find<PartyRaidPartyInfoWindow>()._objectProgressRate, LobbyStart.Find<PartyRaidWaveInfo>()._objectWaveCount }.Select(LobbyStart.Text));
				LobbyStart.Find<PartyRaidPartyInfoWindow>().SendMessage("OnClose");
			}
			// Cleared in full (his whole deck's clear), his party is in his history, finished: its reward button takes its reward,
			// whose window shows him with the damage his clear sent, and the history asked again (its tab pressed again) lists it no more.
			Assert.Equal(100, _sent);
			GameObject[] _tabs = LobbyStart.Find<PartyRaidModeWindow>().GetComponent<TabWindow>()._objectButtonList;
			_tabs[(int)PartyListTabType.PLTT_HISTORY].SendMessage("OnPress", true);
			PartyRaidPartyGridItem _finished = null;
			LobbyStart.RunUntil(() => (_finished = HistoryRow()) != null);
			Assert.True(_finished._objectRewardButton.activeSelf);
			_finished.OnClickGetReward();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<PartyRaidRewardWindow>() != null);
			Assert.Contains("\"party_index\":\"101\"", Assert.Single(_session.Requests("partyRaidReward")));
			Assert.Equal(new[] { "local " + new JSONObject(_session.Requests("partyRaidBattleClear")[0]).GetField("damage").str }, RewardSlots());
			LobbyStart.Find<PartyRaidRewardWindow>().OnClickRewardResult();
			EngineHost.RunFrames(90);
			Assert.Equal(new[] { "300" }, System.Array.Find(Object.FindObjectsOfType<PartyRaidRewardMemberSlot>(), _slot => _slot._objectActiveGroup.activeSelf && LobbyStart.Text(_slot._objectMemberName) == "local").GetComponentsInChildren<PartyRaidRewardItemIcon>().SelectMany(_icon => _icon.GetComponentsInChildren<CurrencyIcon>()).Select(_icon => LobbyStart.Text(_icon._objectCount)));
			LobbyStart.Find<PartyRaidRewardWindow>().OnClickClose();
			HistoryTabListsNoParty(_session);
			_tabs[(int)PartyListTabType.PLTT_PUBLIC].SendMessage("OnPress", true);

			// The listed party, joined by quick join, played with its deck cut to one hero: its clear below full. It stays his (the
			// raid window's history keeps it, out of the list): past the list's cool time, the public tab's refresh opens it at the
			// progress its clear sent and the wave it ended at.
			QuickJoinAndEnter();
			BattleReadyExtendWindow _ready = LobbyStart.AutoDeckOnReadyScreen();
			// Its enemies' health left is the progress its ready screen reads, as a clear computes it.
			Assert.Equal(LobbyStart.Text(LobbyStart.Find<GameWidgetPartyRaid>()._objectProgressRate), PartyRaidData.GetProgressRate(BattlePlayManager.GetPartyInvenBasic(), BattlePlayManager.GetEnemyBattleCharList().Where(_enemy => _enemy != null && _enemy.GetChar() != null).Sum(_enemy => (int)_enemy.GetTotalStat().GetCurrentHealth())) + "%");
			JSONObject _clear = ClearWithOneHero(_session, _ready);
			ReturnToLobby();
			LobbyStart.RunUntil(() => PartyRaidManager.RefreshCoolTime == 0, 20f);
			int _asked = _session.Requests("selectPartyRaidData").Count;
			LobbyStart.Find<PartyRaidPublicTabContain>().OnClickRefresh();
			LobbyStart.RunUntil(() => _session.Requests("selectPartyRaidData").Count == _asked + 1);
			LobbyStart.UntilAnswered();
			Assert.InRange(int.Parse(_clear.GetField("progress").str), 0, 99);
			Assert.Equal(new[] { _clear.GetField("progress").str + "%", "Wave " + _clear.GetField("end_wave").str }, new[] { LobbyStart.Find<PartyRaidPartyInfoWindow>()._objectProgressRate, LobbyStart.Find<PartyRaidWaveInfo>()._objectWaveCount }.Select(LobbyStart.Text));
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>A finished party in the raid's history (overlay raidHistory: the party and its members' damage): its reward, whose window shows a slot a member, with the member's name and damage; rewarded, the history lists it no more.</summary>
	[Fact]
	public void PartyRaid_HistoryReward_ShowsTheMembersSlots()
	{
		using (Program.Session _session = LobbyStart.Start("raidHistory"))
		{
			OpenMode<PartyRaidModeButtonLink>().OnClickEnter();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<PartyRaidModeWindow>() != null && _session.Requests("selectPartyRaidUserDataList").Count > 0);
			LobbyStart.Find<PartyRaidModeWindow>().GetComponent<TabWindow>()._objectButtonList[(int)PartyListTabType.PLTT_HISTORY].SendMessage("OnPress", true);
			Assert.Equal("Rewards are kept for 10 hours.", LobbyStart.Text(LobbyStart.Find<PartyRaidHistoryTabContain>()._objectHelpText));
			PartyRaidPartyGridItem _row = null;
			LobbyStart.RunUntil(() => (_row = HistoryRow()) != null);
			// The guide's line is the history tab's.
			Assert.Equal("Your parties' battles. Claim a finished party's reward here.", LobbyStart.Find<PartyRaidNpcContainer>()._contentLabel.text);

			// Its info opens on the finished party: its level, full progress and its time up.
			_row.OnClickPartyInfo();
			PartyRaidPartyInfoWindow _info = null;
			LobbyStart.RunUntil(() => (_info = Object.FindObjectOfType<PartyRaidPartyInfoWindow>()) != null && LobbyStart.Text(_info._objectProgressRate) != "");
			Assert.Contains("\"party_index\":\"104\"", Assert.Single(_session.Requests("selectPartyRaidData")));
			Assert.Equal(new[] { "Normal", "100%", "Time is up" }, new[] { _info._objectDungeonLevel, _info._objectProgressRate, _info._objectRemainTime }.Select(LobbyStart.Text));
			_info.SendMessage("OnClose");
			Assert.Null(Object.FindObjectOfType<PartyRaidPartyInfoWindow>());

			_row.OnClickGetReward();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<PartyRaidRewardWindow>() != null);
			Assert.Contains("\"party_index\":\"104\"", Assert.Single(_session.Requests("partyRaidReward")));
			// It names the dungeon, its level, the progress and the result.
			PartyRaidRewardWindow _reward = LobbyStart.Find<PartyRaidRewardWindow>();
			Assert.Equal(new[] { "Sunken Ruins", "Normal", "100%", "Cleared" }, new[] { _reward._objectDungeonName, _reward._objectDungeonLevel, _reward._objectProgressRate, _reward._objectRaidResultTitle }.Select(LobbyStart.Text));
			// The history row's level and the window's in Normal's colour.
			Assert.All(new[] { _row._objectLevelName, _reward._objectDungeonLevel }, _level => Assert.Equal(new Color(0.7f, 1f, 0.6f), _level.GetComponent<UILabel>().gradientTop));
			Assert.Equal(new[] { "local 2000", "rival 50" }, RewardSlots());
			EngineHost.RunFrames(90);
			LobbyStart.Find<PartyRaidRewardWindow>().OnClickClose();
			EngineHost.RunFrames(10);
			Assert.Null(Object.FindObjectOfType<PartyRaidRewardWindow>());
			// Rewarded, 104 is in the history no more: the history tab, pressed again, lists no party.
			HistoryTabListsNoParty(_session);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	[Fact]
	public void WorldBoss_PopularCharacters_ShowTheBossTypesTab()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			OpenMode<WorldBossModeButtonLink>().OnClickEnterWorldBoss();
			LobbyStart.RunUntil(() => _session.Requests("worldbossGroupList").Count > 0);

			LobbyStart.Find<WorldBossModeWindow>().OnClickPopularChar();
			// The attack boss's tab asks for this week and last week, then ranks and lists them.
			LobbyStart.RunUntil(() => Object.FindObjectOfType<PopularCharGridItem>() != null);
			Assert.Equal(2, _session.Requests("selectWordbossCharRank").Count);
			Assert.Contains("\"worldboss_type\":\"1\"", _session.Requests("selectWordbossCharRank")[1]);
			Assert.Equal(PopularCharTabType.PCTT_WORLDBOSS_ATTACK, LobbyStart.Find<PopularCharDuelContain>()._tabType);
			// Each tab is titled by its mode.
			Assert.Equal(new[] { "Duel", "New Star Duel", "World Boss Attack", "World Boss Defence" }, Object.FindObjectsOfType<PopularCharTabButton>().Select(_tab => LobbyStart.Text(_tab._objectTitle)));
			PopularCharBasic _first = PopularCharManager.GetPopularCharList(PopularCharTabType.PCTT_WORLDBOSS_ATTACK, CharType.CT_MAX)[0];
			Assert.Equal(1, _first._currentAllRank);
			Assert.Equal(1, _first._prevAllRank);
		}
	}

	[Fact]
	public void WorldBoss_EntryWithARewardPending_GrantsIt_ShowsItsCard_ThenTheLobby()
	{
		using (Program.Session _session = LobbyStart.Start("bossRewardAcquired"))
		{
			int _gold = UserDataManager.UserData.GetGold();
			OpenMode<WorldBossModeButtonLink>().OnClickEnterWorldBoss();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<WorldBossGetReward>() != null);
			Assert.Single(_session.Requests("worldbossReward"));
			Assert.Equal(_gold + 100, UserDataManager.UserData.GetGold());
			Assert.False(WorldBossManager.UserInfo.IsRewardAcquire);
			// Its card names the boss, the player's score and his group.
			WorldBossGetReward _card = LobbyStart.Find<WorldBossGetReward>();
			Assert.Equal(new[] { "Goblin Chief", "1500", "Group 1" }, new[] { _card._objectTitle, _card._objectTotalContain.GetComponent<WorldBossGetRewardTotalContain>()._objectScore,
				_card._objectGroupContain.GetComponent<WorldBossGetRewardGroupContain>()._objectGroupNumber }.Select(LobbyStart.Text));

			LobbyStart.Find<WorldBossGetReward>().OnClickClose();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<ViewerCardWindow>() != null);
			Assert.Empty(_session.Requests("worldbossGroupList"));
			LobbyStart.Find<ViewerCardWindow>().OnClose();
			LobbyStart.RunUntil(() => _session.Requests("worldbossGroupList").Count > 0);
		}
	}

	[Fact]
	public void PartyRaid_InviteFromAFriendsCard_ReachesTheFriend_WhoseJoinRefreshesTheParty()
	{
		using (Program.Session _session = LobbyStart.Start())
		using (UdpClient _friend = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
		{
			// The friend of selectFriendList (user 2) in the chat channel, played by the test.
			_friend.Client.ReceiveTimeout = 5000;
			CommunityTests.Send(_friend, "{\"t\":\"2\",\"u\":\"2\",\"i\":\"rival\",\"g\":\"0\"}");
			OpenMode<PartyRaidModeButtonLink>().OnClickEnter();
			// As the player sees the window: its fade done and its history asked (the lobby asked once), whose reply clears the
			// player's parties before the new one is made.
			LobbyStart.RunUntil(() => _session.Requests("selectPartyRaidHistoryDataList").Count == 2);
			// The history, with no party yet, says so (its tab asks it again); then back to the public list.
			GameObject[] _tabs = LobbyStart.Find<PartyRaidModeWindow>().GetComponent<TabWindow>()._objectButtonList;
			_tabs[(int)PartyListTabType.PLTT_HISTORY].SendMessage("OnPress", true);
			GameObject _empty = LobbyStart.Find<PartyRaidHistoryTabContain>()._objectItemGrid.GetComponent<PartyRaidPartyList>()._objectEmptyMessage;
			LobbyStart.RunUntil(() => _session.Requests("selectPartyRaidHistoryDataList").Count == 3 && LobbyStart.Text(_empty) == "No party history.");
			_tabs[(int)PartyListTabType.PLTT_PUBLIC].SendMessage("OnPress", true);
			LobbyStart.Find<PartyRaidPublicTabContain>().OnClickCreateParty();
			LobbyStart.Find<PartyRaidCreateWindow>().OnClickCreate();
			LobbyStart.RunUntil(() => _session.Requests("selectPartyRaidUserDataList").Count == 1);

			// The friend's card, from the devil castle's friend list; its invite button, then the party in the invite list.
			OpenMode<DevilCastleModeButtonLink>().OnClickEnterCastle();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<DevilCastleGridItem>() != null);
			LobbyStart.Find<DevilCastleGridItem>().OnClickFriendList();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<DevilCastleFriendGridItem>() != null);
			LobbyStart.Find<DevilCastleFriendGridItem>().OnClickInfo();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<PlayerInfoOtherUserInviteParty>() != null);
			LobbyStart.Find<PlayerInfoOtherUserInviteParty>().OnClickPartyInvite();
			LobbyStart.RunUntil(() => LobbyStart.Find<PartyRaidInviteWindow>().GetComponentInChildren<PartyRaidPartyGridItem>() != null);
			LobbyStart.Find<PartyRaidInviteWindow>().GetComponentInChildren<PartyRaidPartyGridItem>().OnClickPartyInfo();

			JSONObject _relay = CommunityTests.Receive(_friend);
			while (_relay["t"].str != "5")
			{
				_relay = CommunityTests.Receive(_friend);
			}
			Assert.Equal(((int)ChannelRelayType.CRT_PARTY_INVITE).ToString(), _relay["st"].str);
			Assert.StartsWith("local@101*", _relay["s"].str);

			// The friend joins and tells the party; the party's window asks for its members again.
			string _owner = UserDataManager.UserData.GetUserIndex().ToString();
			CommunityTests.Send(_friend, "{\"t\":\"5\",\"u\":\"2\",\"tu\":\"" + _owner + "\",\"st\":\"" + (int)ChannelRelayType.CRT_PARTY_JOIN + "\",\"s\":\"\"}");
			EngineHost.frameStep = 1f;
			LobbyStart.RunUntil(() => _session.Requests("selectPartyRaidUserDataList").Count == 2, 30f);
		}
	}

	/// <summary>
	/// An escort point with one character placed by hand: the ready screen's gauge reads the target's health; the loss
	/// plays the escort's lose script, whose taps (the whole line, then on) close it; the result reads "Defeat", and the
	/// clear sends the loss, which neither pays nor moves the point on.
	/// </summary>
	[Fact]
	public void Escort_LostBattle_PlaysItsLoseScript_AndLeavesThePointUnpaid()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			OpenMode<EscortMenuButtonLink>().OnClick();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<EscortInformationWindow>() != null);
			int _gold = UserDataManager.UserData.GetGold();
			LobbyStart.Find<EscortInformationWindow>().OnClickEscortBattleStart();
			BattleReadyExtendWindow _ready = null;
			LobbyStart.RunUntil(() => (_ready = Object.FindObjectOfType<BattleReadyExtendWindow>()) != null && _ready._objectMainButtons.activeInHierarchy, 30f);
			BattleCharData _target = BattlePlayManager.GetOwnerPlayData().GetEscortTargetChar();
			Assert.Equal((int)_target.GetCurrentHealth() + "/" + (int)_target.GetTotalStat().GetMaxHealth(), _ready._objectEscortTargetHealth.GetComponent<EscortTargetGauge>()._labelHealth.text);

			LobbyStart.PlaceOnCell(LobbyStart.CharList(_ready), 3, 0);
			EngineHost.frameStep = 0.2f;
			_ready.OnMainButtonsByStartClick();
			BattleScriptWindow _script = null;
			LobbyStart.RunUntil(() => (_script = Object.FindObjectOfType<BattleScriptWindow>()) != null, 60f);
			// The clear goes out as the script shows: the server has it once the game's request reaches it.
			LobbyStart.RunUntil(() => _session.Requests("escortBattleClear").Count == 1);
			Assert.Contains("\"battle_result\":\"2\"", _session.Requests("escortBattleClear")[0]);
			Assert.Equal("The raiders drove us back. We must try again!", _script._labelScript.text);
			Assert.Equal("Goblin Chief", LobbyStart.Text(_script._leftNameObject));
			_script.OnNextStepButton();
			EngineHost.RunFrames(1);
			_script.OnNextStepButton();
			ResultTitle _title = null;
			LobbyStart.RunUntil(() => (_title = Object.FindObjectOfType<ResultTitle>()) != null, 30f);
			Assert.False(_script.gameObject.activeSelf);
			Assert.Equal("Defeat", LobbyStart.Text(_title._objectLose));
			// The result's bottom row names the target and its health.
			EscortTargetGauge _gauge = LobbyStart.Find<ResultBottomObejct>()._objectEscortItem.GetComponent<EscortTargetGauge>();
			Assert.Equal("Goblin Chief", _gauge._charName.text);
			// The health that the loss leaves: what its clear sent.
			string _healthLeft = new JSONObject(_session.Requests("escortBattleClear")[0]).GetField("escort_target_hp").str;
			Assert.Equal(_healthLeft + "/" + (int)_target.GetTotalStat().GetMaxHealth(), _gauge._labelHealth.text);
			// The loss's buttons: retry and OK, no next stage.
			EscortButtonList _buttons = LobbyStart.Find<ResultWindow>()._objectEscortButtonList.GetComponent<EscortButtonList>();
			LobbyStart.RunUntil(() => _buttons._objectOk.activeInHierarchy, 30f);
			Assert.False(_buttons._objectNextStageButton.activeSelf);

			ReturnToLobby();
			Assert.Equal(2, EscortBattleManager.GetProgressStage());
			Assert.Equal(_gold, UserDataManager.UserData.GetGold());
		}
	}

	/// <summary>
	/// The world boss window's reward list (the point rewards by grade, then the groups' tab), its boss info, whose boss
	/// row and the lobby's boss help open the boss's card.
	/// </summary>
	[Fact]
	public void WorldBoss_RewardListAndBossInfo_ReadTheTablesRewardsAndBosses()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			OpenMode<WorldBossModeButtonLink>().OnClickEnterWorldBoss();
			LobbyStart.RunUntil(() => _session.Requests("worldbossGroupList").Count > 0);
			WorldBossModeWindow _window = LobbyStart.Find<WorldBossModeWindow>();
			_window.OnClickRewardList();
			EngineHost.RunFrames(5);
			// The three point rewards, and the player's grade (0 of 500 points) with its rewards' counts.
			Assert.Equal(new[] { "Gold", "Jewels", "Honor" }, LobbyStart.Find<WorldBossTotalRewardContain>()._objectRewardName.Select(LobbyStart.Text));
			WorldBossTotalRewardGridItem _grade = Object.FindObjectsOfType<WorldBossTotalRewardGridItem>().Single(_row => _row._objectMyGradeFocus.activeSelf);
			Assert.Equal(new[] { "1", "50", "100", "150" }, new[] { _grade._objectTotalScore }.Concat(_grade._objectRewardCountArray).Select(LobbyStart.Text));
			_window._objectRewardListWindow.GetComponent<TabWindow>()._objectButtonList[1].SendMessage("OnPress", true);
			EngineHost.RunFrames(5);
			WorldBossGroupRewardGridItem[] _groups = Object.FindObjectsOfType<WorldBossGroupRewardGridItem>().OrderBy(_row => LobbyStart.Text(_row._objectGroupNumber)).ToArray();
			// The five groups (a view's worth over the list's four-row view), each named with its reward; the last takes all others.
			Assert.Equal(new[] { "Group 1 Top group: 500 gold" }.Concat(new[] { 2, 3, 4, 5 }.Select(_number => "Group " + _number + " Other groups: 200 gold")),
				_groups.Select(_row => LobbyStart.Text(_row._objectGroupNumber) + " " + LobbyStart.Text(_row._objectRewardInfo)));
			Assert.Equal("All others", LobbyStart.Text(_groups[4]._objectTotalScore));
			_window._objectRewardListWindow.GetComponent<ModalWindow>().OnClose();

			_window.OnClickBossInfo();
			EngineHost.RunFrames(5);
			WorldBossInfoGridItem _boss = LobbyStart.Find<WorldBossInfoGridItem>();
			Assert.Equal(new[] { "Goblin Chief", "Attack type" }, new[] { _boss._objectBossName, _boss._objectBossTypeName }.Select(LobbyStart.Text));
			Assert.True(_boss._objectFocus.activeSelf);
			Assert.Equal("A giant of the storms. Strike it with your strongest attackers.", LobbyStart.Text(LobbyStart.Find<WorldBossInfoWindow>()._objectInfo));
			LobbyStart.Find<WorldBossInfoList>().OnClickStatInfo();
			CharCardSimpleWindow _card = LobbyStart.Find<CharCardSimpleWindow>();
			GameObject _bossName = _card._objectCharacterViewer.GetComponent<CharacterViewer>()._objectView.GetComponent<CharDisplay>()._objectWorldBossName;
			Assert.Equal("Goblin Chief", LobbyStart.Text(_bossName));
			_card.GetComponent<ModalWindow>().OnClose();
			_window._objectBossInfoWindow.GetComponent<ModalWindow>().OnClose();
			_bossName.GetComponent<UILabel>().text = "";
			LobbyStart.Find<WorldBossLobbyInfo>().OnClickBossHelpTooltip();
			Assert.Equal("Goblin Chief", LobbyStart.Text(_bossName));
			_card.GetComponent<ModalWindow>().OnClose();

			// The top user's and a ranking row's user info open their player cards.
			LobbyStart.Find<WorldBossLobbyInfo>().OnClickWorldTopPointUserInfo();
			LobbyStart.RunUntil(() => _session.Requests("selectOtherUserData").Count == 1 && Object.FindObjectOfType<PlayerInfoCardWindow>() != null);
			Assert.Contains("\"user_index\":\"" + WorldBossManager.BossInfo.TopPointOwnerIndex + "\"", _session.Requests("selectOtherUserData")[0]);
			LobbyStart.Find<PlayerInfoCardWindow>().GetComponent<ModalWindow>().OnClose();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<PlayerInfoCardWindow>() == null);
			_window.OnClickTopRanking();
			LobbyStart.RunUntil(() => Object.FindObjectsOfType<WorldBossTopRankingGridItem>().Length == 2);
			Object.FindObjectsOfType<WorldBossTopRankingGridItem>()[0].OnClickUserInfo();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<PlayerInfoCardWindow>() != null);
		}
	}

	/// <summary>
	/// The party raid's hunt info, a tab a level; its public tab: its quick join joins a party, whose window opens listing him; there its
	/// leader's info opens his card and the damage help names the level's cut line; joined again and cleared in full, it leaves the
	/// list. Then the name typed in the tab's search finds that member's party, which the player joins.
	/// Cleared by him below full, it stays his: the reopened raid window opens it at its clear's progress, and he enters it again.
	/// </summary>
	[Fact]
	public void PartyRaid_JoinedByQuickJoin_AndAMembersPartyFoundByHisNameJoined()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			EnterPartyRaidList();
			PartyRaidPublicTabContain _public = LobbyStart.Find<PartyRaidPublicTabContain>();
			// The setting window names its search's dungeon, level and member count (none chosen); the hunt info the dungeon's enemies.
			_public.OnClickSetting();
			PartyRaidSettingWindow _setting = LobbyStart.Find<PartyRaidSettingWindow>();
			Assert.Equal(new[] { "All", "All", "All" }, new[] { _setting._objectDungeonName, _setting._objectDungeonLevelText, _setting._objectMemberCountText }.Select(LobbyStart.Text));
			// Its search, within the list's refresh cool time, is refused.
			_setting._objectSortButton.SendMessage("OnClick");
			MessageBox _wait = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();
			LobbyStart.RunUntil(() => _wait.gameObject.activeInHierarchy && _wait._labelMent.text == "Please wait a moment and try again.");
			_wait.OnOk();
			_setting.GetComponent<ModalWindow>().OnClose();
			LobbyStart.Find<PartyRaidModeWindow>().OnClickRaidInfo();
			EngineHost.RunFrames(5);
			PartyRaidHuntInfoWindow _hunt = LobbyStart.Find<PartyRaidHuntInfoWindow>();
			Assert.Equal(new[] { true, true, true }, _hunt._objectTabButtonArray.Select(_tab => _tab.activeSelf));
			// Each level's tab shows its waves' enemies (three waves of three, four, five).
			Assert.Equal(new[] { 9, 12, 15 }, HuntInfoEnemies(_hunt, 1, 2, 3));
			_hunt._objectTabButtonArray[0].SendMessage("OnPress", true);
			SimpleCharIconButton[] _enemies = _hunt.GetComponentsInChildren<SimpleCharIconButton>().Where(_icon => _icon._objectCharIcon.activeSelf).ToArray();
			Assert.NotEmpty(_enemies);
			_enemies[0].SendMessage("OnClick");
			Assert.Equal("Goblin Chief", LobbyStart.Find<CharCardSimpleWindow>()._objectCharacterViewer.GetComponent<CharacterViewer>()._objectView.GetComponent<CharDisplay>()._labelName.text);
			LobbyStart.Find<CharCardSimpleWindow>().GetComponent<ModalWindow>().OnClose();
			_hunt.GetComponent<ModalWindow>().OnClose();
			_public.OnClickQuickJoinParty();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<PartyRaidPartyInfoWindow>() != null && _session.Requests("selectPartyRaidUserDataList").Count == 1);
			Assert.Single(_session.Requests("quickJoinPartyRaid"));
			Assert.Equal(102u, PartyRaidManager.CurrentPartyIndex);
			MessageBox _box = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();
			Assert.Equal("You have joined the party.", _box._labelMent.text);
			_box.OnOk();
			PartyRaidMemberInfoItem _rival = null;
			LobbyStart.RunUntil(() => (_rival = Object.FindObjectsOfType<PartyRaidMemberInfoItem>().FirstOrDefault(_item => _item._objectMemberInfo.activeSelf && LobbyStart.Text(_item._objectMemberName) == "rival")) != null);
			Assert.Equal(new[] { "local", "rival" }, MemberNames());

			_rival.OnClickDamageHelp();
			Assert.Equal("Deal at least 100 damage to earn the party's reward.", LobbyStart.Text(LobbyStart.Find<PartyRaidCutLineDamageTooltip>()._objectHelpText));
			LobbyStart.Find<PartyRaidCutLineDamageTooltip>().OnClickClose();
			_rival.OnClickUserInfo();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<PlayerInfoCardWindow>() != null);
			LobbyStart.Find<PlayerInfoCardWindow>().GetComponent<ModalWindow>().OnClose();

			// rival leads the party joined: the player has no ban button on him.
			Assert.False(_rival._objectBanButton.activeSelf);

			// The party's window closed by the back key before the attack asks to leave (the raid window behind it stays); the yes
			// leaves the party, and the window closes.
			PartyRaidPartyInfoWindow _info = LobbyStart.Find<PartyRaidPartyInfoWindow>();
			EngineHost.RunFrames(30);
			BackButtonChecker.instance.OnBackClick();
			LobbyStart.RunUntil(() => _box.gameObject.activeInHierarchy && _box._labelMent.text == "Leave the party?");
			Assert.True(LobbyStart.Find<PartyRaidModeWindow>().gameObject.activeSelf);
			_box.OnOk();
			LobbyStart.RunUntil(() => _session.Requests("leavePartyRaid").Count == 1 && !_info.gameObject.activeSelf);
			Assert.Contains("\"party_index\":\"102\"", _session.Requests("leavePartyRaid")[0]);
			Assert.Equal("The party has been disbanded.", _box._labelMent.text);
			Assert.Equal(0u, PartyRaidManager.CurrentPartyIndex);
			_box.OnOk();

			// Joined again and played with its whole deck, the party is cleared in full: an ended party is no party to join, and
			// past the list's cool time the refresh lists it no more.
			QuickJoinAndEnter();
			PlayBattle(_session, "partyRaidBattleClear");
			Assert.Equal("100", new JSONObject(_session.Requests("partyRaidBattleClear").Single()).GetField("progress").str);
			ReturnToLobby();
			LobbyStart.RunUntil(() => PartyRaidManager.RefreshCoolTime == 0, 20f);
			int _lists = _session.Requests("selectPartyRaidDataList").Count;
			(_public = LobbyStart.Find<PartyRaidPublicTabContain>()).OnClickRefresh();
			LobbyStart.RunUntil(() => _session.Requests("selectPartyRaidDataList").Count == _lists + 1);
			LobbyStart.UntilAnswered();
			Assert.DoesNotContain(LobbyStart.Find<PartyRaidModeWindow>().GetComponentsInChildren<PartyRaidPartyGridItem>(), _row => _row._objectEnable.activeSelf);
			_info = FindObjectManager.instance.GetObject("PartyRaidPartyInfoWindow").GetComponent<PartyRaidPartyInfoWindow>();
			_box = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();

			_public._input.value = "rival";
			_public.OnClickSearch();
			LobbyStart.RunUntil(() => PartyRaidManager.GetJoinablePartyInvenBasicList().Count == 1 && PartyRaidManager.GetJoinablePartyInvenBasicList()[0].Index == 103);
			Assert.Contains("\"user_id\":\"rival\"", Assert.Single(_session.Requests("partyRaidUserNameSearch")));
			PartyRaidPartyGridItem _found = null;
			LobbyStart.RunUntil(() => (_found = Object.FindObjectsOfType<PartyRaidPartyGridItem>().FirstOrDefault(_row => _row._objectEnable.activeSelf && LobbyStart.Text(_row._objectProgressRate) == "60%")) != null);
			// The found party, which the player did not make, opens on its own level and progress, which its enemies' health left computes.
			_found.OnClickPartyInfo();
			LobbyStart.RunUntil(() => _info.gameObject.activeSelf && LobbyStart.Text(_info._objectProgressRate) == "60%");
			Assert.Contains("\"party_index\":\"103\"", _session.Requests("selectPartyRaidData").Last());
			Assert.Equal(LobbyStart.Text(_info._objectProgressRate), PartyRaidData.GetProgressRate(PartyRaidManager.GetJoinablePartyInvenBasic(103), PartyRaidManager.GetJoinablePartyInvenBasic(103).EnemyHpList.Sum(_enemy => _enemy._health)) + "%");
			Assert.Equal("Normal", LobbyStart.Text(_info._objectDungeonLevel));
			// Its members are its own, rival leading, the player not among them: its join is sent, and the party reloaded lists him too.
			LobbyStart.RunUntil(() => Object.FindObjectsOfType<PartyRaidMemberInfoItem>().Count(_item => _item._objectMemberName.activeInHierarchy) == 2);
			Assert.Equal(new[] { "champion", "rival" }, MemberNames());
			LobbyStart.TapWhenOn(LobbyStart.Find<PartyRaidPartyInfoButtonContainer>()._objectJoinButton);
			LobbyStart.RunUntil(() => _box.gameObject.activeInHierarchy && _box._labelMent.text == "You have joined the party.");
			Assert.Contains("\"party_index\":\"103\"", Assert.Single(_session.Requests("joinPartyRaid")));
			_box.OnOk();
			LobbyStart.RunUntil(() => MemberNames().SequenceEqual(new[] { "champion", "local", "rival" }));
			EngineHost.RunFrames(10);
			BackButtonChecker.instance.OnBackClick();
			Assert.False(_info.gameObject.activeSelf);
			// His party, hidden from the lists while current, opens past the list's cool time from its refresh; played with his deck
			// cut to one hero, it is cleared below full.
			RefreshAndEnterOwnParty();
			JSONObject _clear = ClearWithOneHero(_session, LobbyStart.AutoDeckOnReadyScreen());
			ReturnToLobby();

			// The hunt info opened again: each tab shows its level's enemies, in any order of taps.
			LobbyStart.Find<PartyRaidModeWindow>().OnClickRaidInfo();
			EngineHost.RunFrames(5);
			Assert.Equal(new[] { 15, 12, 9, 12 }, HuntInfoEnemies(LobbyStart.Find<PartyRaidHuntInfoWindow>(), 3, 2, 1, 2));
			LobbyStart.Find<PartyRaidHuntInfoWindow>().GetComponent<ModalWindow>().OnClose();
			// The reopened raid window's history keeps 103 his party: past the list's cool time its refresh opens it at the progress
			// its clear sent, and its battle button enters it a second time.
			RefreshAndEnterOwnParty(_clear.GetField("progress").str + "%");
			LobbyStart.RunUntil(() => _session.Requests("partyRaidEnter").Count == 3);
			Assert.Contains("\"party_index\":\"103\"", _session.Requests("partyRaidEnter")[2]);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>The shown enemy icons of the hunt info after each tap of its level tabs _levels.</summary>
	static int[] HuntInfoEnemies(PartyRaidHuntInfoWindow _hunt, params int[] _levels)
	{
		return _levels.Select(_level =>
		{
			_hunt._objectTabButtonArray[_level - 1].SendMessage("OnPress", true);
			EngineHost.RunFrames(2);
			return _hunt.GetComponentsInChildren<SimpleCharIconButton>().Count(_icon => _icon._objectCharIcon.activeSelf);
		}).ToArray();
	}

	/// <summary>An escort battle left by the pause's home (the back key on its ready screen): the escort's exception goes, and the lobby follows with time running again.</summary>
	[Fact]
	public void Escort_LeftByThePausesHome_SendsItsException_AndReachesTheLobby()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			OpenMode<EscortMenuButtonLink>().OnClick();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<EscortInformationWindow>() != null);
			LobbyStart.Find<EscortInformationWindow>().OnClickEscortBattleStart();
			BattleReadyExtendWindow _ready = null;
			LobbyStart.RunUntil(() => (_ready = Object.FindObjectOfType<BattleReadyExtendWindow>()) != null && _ready._objectMainButtons.activeInHierarchy, 30f);
			EngineHost.RunFrames(10);
			BackButtonChecker.instance.OnBackClick();
			LobbyStart.Find<GamePause>().OnHomeButtonClick();
			LobbyStart.RunUntil(() => SceneManager.GetActiveScene().buildIndex == (int)LevelType.LT_LOBBY && !LoadingManager.IsNotChangeLevel(), 30f);
			Assert.Single(_session.Requests("escortBattleException"));
			Assert.Empty(_session.Requests("escortBattleClear"));
			Assert.Equal(1f, Time.timeScale);
		}
	}
}
