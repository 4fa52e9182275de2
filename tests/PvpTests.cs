using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The PVP jobs from the lobby the host reaches: the arena, the duel and the new-star duel up to their
/// battle, the mode ranking window (and its first-place window) and a player's card; the arena's friendly
/// match, battle history (and replay) and tournament windows.
/// </summary>
public class PvpTests
{
	/// <summary>Taps the lobby's PVP button and returns the menu's link of that type.</summary>
	static T Open<T>() where T : Component
	{
		LobbyStart.Find<LobbyCreator>();
		GameObject.Find("PVPButton").SendMessage("OnClick");
		return LobbyStart.Find<T>();
	}

	static bool BattleLoading()
	{
		return LoadingManager.GetLoadLevel() == (int)LevelType.LT_BATTLE_VIEW;
	}

	/// <summary>
	/// The player's arena placement: taps a usable character not yet placed on its panel, then a free cell of
	/// its grid (the touch the cell sends to the battle's touch manager).
	/// </summary>
	static void PlaceArenaChar()
	{
		List<BattleCharData> _deck = BattlePlayManager.GetOwnerBattleCharList();
		uint _index = ArenaManager.GetUsableCharList().First(_i => _deck.All(_c => _c.GetBattleInvenIndex() != _i));
		Object.FindObjectsOfType<ArenaBattleUsableCharContain>().Single(_c => _c._teamType == BattlePlayManager.GetOwnerTeam()).SendMessage("OnSelectTrigger", _index);
		int _grid = _deck.FindIndex(_c => _c.GetChar() == null);
		GameObject.Find("_GameManager").SendMessage("OnTouchBegan", new GameGridTouchData(BattlePlayManager.GetOwnerTeam(), _grid, Vector3.zero, null));
	}

	/// <summary>
	/// Scene 7's arena draft: in each of the player's turns, as many of its characters as the turn allows,
	/// each on a free cell, then the turn's end; until the battle's start request is sent.
	/// </summary>
	static void PlayArenaDraft(Host.Program.Session _session, string _startEndpoint)
	{
		LobbyStart.RunUntil(() =>
		{
			ArenaBattleManager _manager = ArenaBattleManager.instance;
			ArenaBattleGuideContain _guide = Object.FindObjectOfType<ArenaBattleGuideContain>();
			if (_manager != null && _manager.IsMyTurn() && !_manager.IsDeckSaveRequest)
			{
				if (_guide._objectTurnEndButton.activeSelf)
				{
					_guide.OnClickTurnEnd();
				}
				else if (_manager.GetBattleCharNewBatchCountByOwner() < _manager.GetStateTurnMaxCharCount())
				{
					PlaceArenaChar();
				}
			}
			return _session.Requests(_startEndpoint).Count > 0;
		}, 60f);
	}

	[Fact]
	public void TheArenaOpensMatchesAndLoadsItsBattle()
	{
		using (Host.Program.Session _session = LobbyStart.Start())
		{
			Open<ArenaMenuButtonLink>().OnClick();
			ArenaWindow _window = null;
			LobbyStart.RunUntil(() => (_window = Object.FindObjectOfType<ArenaWindow>()) != null && _window._objectWeekResultWindow.activeSelf);
			Assert.Single(_session.Requests("arenaReward"));
			Assert.Equal(4, ArenaManager.GetRealUsableCharCount());

			_window._objectRankingButton.GetComponent<ArenaPhaseRankingButton>().OnClickRanking();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<TopRankingWindow>() != null);
			Assert.Equal(2, ModeTopRankingManager.GetModeTopRankingDictionary((int)TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT, ModeTopRankingManager.SeasonListTopNumber(TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT)).Count);

			GameObject.Find("MatchingButton").GetComponent<ArenaMatchingButton>().OnClickMatchingStart();
			LobbyStart.RunUntil(BattleLoading);
			Assert.Contains("\"arena_match_count\":\"1\"", _session.Requests("arenaMatch")[0]);
			Assert.Equal((int)BattleModeType.BATTLE_MODE_ARENA, BattlePlayManager.GetBattleModeType());
			Assert.Equal(4, ArenaManager.GetEnemyUsableCharList().Count);

			// Scene 7: the room server's stand-in takes the draft through its steps (the idle red side passes
			// its own); in each of its turns the player taps as many of its characters as the turn allows,
			// each then a free cell of its grid, and ends the turn; the battle starts and plays to its clear.
			PlayArenaDraft(_session, "arenaBattleStart");
			Assert.Equal(3, _session.Requests("arenaMatchDeckSetting").Count);
			Assert.Contains("\"room_state\":\"7\"", _session.Requests("arenaMatchDeckSetting")[2]);
			Assert.Contains("\"list_count\":\"2\"", _session.Requests("arenaMatchDeckSetting")[1]);
			Assert.Equal(3, _session.Requests("arenaMatchEnemyDeckData").Count);
			// The player's four characters stand on its grid.
			List<BattleCharData> _placed = BattlePlayManager.GetOwnerBattleCharList().Where(_c => _c.GetChar() != null).ToList();
			Assert.Equal(ArenaManager.GetUsableCharList().OrderBy(_i => _i), _placed.Select(_c => _c.GetBattleInvenIndex()).OrderBy(_i => _i));
			Assert.All(_placed, _c => Assert.NotNull(_c.GetCharObject()));
			LobbyStart.RunUntil(() => _session.Requests("arenaBattleClear").Count > 0, 120f);
			LobbyStart.RunUntil(() => ArenaManager.GetArenaRating() == 1030);
			Assert.Equal(30, ArenaManager.GetIncreaseRating());
		}
	}

	[Fact]
	public void TheDuelStartsItsBattleWithTheServersEnemy()
	{
		using (Host.Program.Session _session = LobbyStart.Start())
		{
			Open<DuelManuButtonLink>().OnClick();
			LobbyStart.RunUntil(() => _session.Requests("duelReward").Count == 1 && _session.Requests("selectDuelBattleHistory").Count == 1);
			int _swords = UserDataManager.UserData.GetDuelSword();

			LobbyStart.Find<DuelModeWindow>().OnClickBattleStart();
			LobbyStart.RunUntil(BattleLoading);
			Assert.Single(_session.Requests("duelBattleStart"));
			Assert.Equal((int)BattleModeType.BATTLE_MODE_DUEL_PLAY, BattlePlayManager.GetBattleModeType());
			Assert.Equal(2, DuelModeManager.GetEnemySimpleBattleData().Count);
			Assert.Equal(_swords - DuelModeData.GetData()._duelSwordPoint, UserDataManager.UserData.GetDuelSword());

			// Scene 7 plays the battle; the clear's rating change (won or lost) is applied.
			LobbyStart.RunUntil(() => _session.Requests("duelBattleClear").Count > 0, 120f);
			LobbyStart.RunUntil(() => DuelModeManager.GetDuelRating() != 1200);
			Assert.Equal(15, System.Math.Abs(DuelModeManager.GetIncreaseRating()));
			Assert.Equal(1200 + DuelModeManager.GetIncreaseRating(), DuelModeManager.GetDuelRating());
		}
	}

	[Fact]
	public void TheNewStarDuelShowsItsBansAndStartsItsBattle()
	{
		using (Host.Program.Session _session = LobbyStart.Start())
		{
			Open<NewStarDuelModeButtonLink>().OnClick();
			LobbyStart.RunUntil(() => _session.Requests("userNewStarDuelData").Count == 2);
			Assert.Single(_session.Requests("selectNewStarDuelBanList"));
			Assert.True(NewStarDuelManager.CheckBanChar(1031));
			Assert.False(NewStarDuelManager.CheckBanChar(1011));

			NewStarDuelWindow _window = LobbyStart.Find<NewStarDuelWindow>();
			_window.OnClickBanCharList();
			Assert.True(_window._objectBanCharListWindow.activeSelf);

			_window.OnClickBattleStart();
			LobbyStart.RunUntil(BattleLoading);
			Assert.Single(_session.Requests("newStarDuelBattleStart"));
			Assert.Equal((int)BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_PLAY, BattlePlayManager.GetBattleModeType());
			LobbyStart.RunUntil(() => _session.Requests("newStarDuelBattleClear").Count > 0, 120f);
			LobbyStart.RunUntil(() => NewStarDuelManager.UserInfo.DuelRating != 1200);
			Assert.Equal(1200 + NewStarDuelManager.GetIncreaseRating(), NewStarDuelManager.UserInfo.DuelRating);
		}
	}

	[Fact]
	public void TheRankingListsTheRowsAndAPlayersCardFillsFromTheServer()
	{
		using (Host.Program.Session _session = LobbyStart.Start())
		{
			Open<DuelManuButtonLink>().OnClick();
			DuelModeWindow _window = null;
			LobbyStart.RunUntil(() => (_window = Object.FindObjectOfType<DuelModeWindow>()) != null && _session.Requests("userDuelData").Count == 2);
			_window.OnClickTopRank();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<TopRankingWindow>() != null);
			Assert.Equal(2, _session.Requests("duelRankingList").Count);

			TopRankingGridItem[] _rows = Object.FindObjectsOfType<TopRankingGridItem>().Where(_r => _r.gameObject.activeInHierarchy).ToArray();
			Assert.Equal(2, _rows.Length);

			_rows[0].OnClickInfo();
			LobbyStart.RunUntil(() => _session.Requests("selectOtherUserData").Count == 1);
			LobbyStart.RunUntil(() => LobbyStart.Find<PlayerUserInfoContain>()._labelUserName.text == "rival");

			LobbyStart.Find<PlayerInfoCardWindow>()._objectButtonList[(int)GamePlayerInfoUITab.GPIUT_DUEL].SendMessage("SelectTab");
			LobbyStart.RunUntil(() => GamePlayerInfoManager.GetPlayerInfoCardByIndex(2).GetSimpleBattleDataList(GamePlayerInfoUITab.GPIUT_DUEL).Count == 2);

			_window.OnClickPopularChar();
			LobbyStart.RunUntil(() => _session.Requests("selectDuelCharRank").Count == 3);

			// The ranking window's first-place button: the mode's first-place list (duelRankingTopList) in its own window.
			LobbyStart.Find<Top1stButton>().OnClickTop1stButton();
			Top1stRankingWindow _top1st = LobbyStart.Find<Top1stRankingWindow>();
			LobbyStart.RunUntil(() => _top1st._objectRankingGrid.GetComponentsInChildren<TopRankingGridItem>().Length == 2);
			Assert.Single(_session.Requests("duelRankingTopList"));
			Assert.Equal(new[] { 1, 2 }, ModeTopRankingManager.GetModeTop1stRankingDictionary((int)TopRankingModeType.TRMT_RANK_DUEL).Select(_r => _r._rank));
		}
	}

	/// <summary>
	/// The arena's friendly match: the list window shows the player's friend, whose row invites him
	/// (arenaFriendlyMatch); the accepted invite takes the arena's draft to arenaFriendlyBattleStart and
	/// the battle to arenaFriendlyBattleClear, whose result the result manager takes.
	/// </summary>
	[Fact]
	public void AFriendlyMatchInvitesAFriendAndPlaysTheArenaBattle()
	{
		using (Host.Program.Session _session = LobbyStart.Start())
		{
			Open<ArenaMenuButtonLink>().OnClick();
			LobbyStart.RunUntil(() => _session.Requests("arenaReward").Count == 1);
			LobbyStart.Find<ArenaFriendlyMatchingButton>().OnClickFriendlyMatching();
			// One row a friend (selectFriendList's one, index 2).
			ArenaFriendlyMatchGridItem _row = Object.FindObjectsOfType<ArenaFriendlyMatchGridItem>().Single();

			_row.OnClickMatching();
			LobbyStart.RunUntil(BattleLoading);
			Assert.Contains("\"target_owner_index\":\"2\"", _session.Requests("arenaFriendlyMatch")[0]);
			Assert.Equal((int)BattleModeType.BATTLE_MODE_ARENA_FRIENDLY, BattlePlayManager.GetBattleModeType());
			Assert.True(ArenaManager.FriendlyMatchingCoolTime > 0);

			PlayArenaDraft(_session, "arenaFriendlyBattleStart");
			LobbyStart.RunUntil(() => _session.Requests("arenaFriendlyBattleClear").Count > 0, 120f);
			Assert.Contains("\"room_index\":\"1\"", _session.Requests("arenaFriendlyBattleClear")[0]);
			LobbyStart.RunUntil(() => Object.FindObjectOfType<ResultWindow>() != null, 30f);
		}
	}

	/// <summary>
	/// The arena's battle history: the window lists the last phase's matches (arenaPrevPhaseBattleHistory)
	/// with their view counts (arenaBattleHistoryViewCount); a row's detail window asks for the match's
	/// replay data (arenaBattleHistoryData) and loads the replay's battle.
	/// </summary>
	[Fact]
	public void TheBattleHistoryListsTheMatchesAndLoadsAReplay()
	{
		using (Host.Program.Session _session = LobbyStart.Start())
		{
			Open<ArenaMenuButtonLink>().OnClick();
			LobbyStart.RunUntil(() => _session.Requests("arenaReward").Count == 1);
			LobbyStart.Find<ShowBattleHistoryButton>().OnClickBattleHistory();
			ArenaBattleHistoryGridItem _row = null;
			LobbyStart.RunUntil(() => (_row = Object.FindObjectOfType<ArenaBattleHistoryGridItem>()) != null);
			Assert.Contains("\"rating_range_type\":\"3\"", _session.Requests("arenaPrevPhaseBattleHistory")[0]);
			ArenaBattleHistoryBasic _match = BattleHistoryManager.GetArenaHistoryBasicList(1, 3).Single();
			Assert.Equal(5, _match.ViewCount);

			_row.OnClickHistoryInfo();
			LobbyStart.Find<ArenaBattleHistoryDetailWindow>().OnClickShowHistory();
			LobbyStart.RunUntil(BattleLoading);
			Assert.Contains("\"battle_index\":\"101\"", _session.Requests("arenaBattleHistoryData")[0]);
			Assert.Equal((int)BattleModeType.BATTLE_MODE_ARENA_HISTORY, BattlePlayManager.GetBattleModeType());
			Assert.Equal(7, _match.RandSeed);
			// Scene 7 places both recorded decks and plays the replay to its end banner.
			LobbyStart.RunUntil(() => Object.FindObjectOfType<HistoryBattleEnd>() != null, 120f);
		}
	}

	/// <summary>
	/// The tournament's open week (reply overlay "tournament": the entry week over): the arena link opens the
	/// tournament window, which takes the tournament and cheer info; its group list selects the first group,
	/// whose entry list (arenaTournamentEntryInfoList) fills the bracket's first match.
	/// </summary>
	[Fact]
	public void TheTournamentWindowShowsTheSelectedGroupsBracket()
	{
		using (Host.Program.Session _session = LobbyStart.Start("tournament"))
		{
			Open<ArenaMenuButtonLink>().OnClick();
			LobbyStart.RunUntil(() => _session.Requests("arenaTournamentCheerInfo").Count == 1 && _session.Requests("arenaTournamentEntryInfoList").Count == 1);
			Assert.Single(_session.Requests("arenaTournamentInfo"));
			Assert.Contains("\"group_index\":\"1\"", _session.Requests("arenaTournamentEntryInfoList")[0]);
			LobbyStart.RunUntil(() => ArenaTournamentManager.CurrentCheerCompleteUserCount == 10);

			ArenaTournamentGroupInfo _group = null;
			LobbyStart.RunUntil(() => (_group = ArenaTournamentManager.GetGroupInfo(ArenaTournamentMatchRoundType.ATMRT_ROUND_GROUP, 1)) != null);
			Assert.Equal(new[] { "rival", "champion" }, new[] { _group.GetPlayerInfo(1).Name, _group.GetPlayerInfo(2).Name });
			// The bracket's first-round matches: one shows both names.
			LobbyStart.RunUntil(() => Object.FindObjectsOfType<ArenaTournamentMatchInfoItem>().Count(_i => _i._objectPlayerName1.activeSelf && _i._objectPlayerName2.activeSelf) == 1);
		}
	}
}
