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

	/// <summary>Each label reads a text: not empty, and not a missing text's fallback.</summary>
	static void Reads(params GameObject[] _labels)
	{
		foreach (GameObject _label in _labels)
		{
			string _text = LobbyStart.Text(_label);
			Assert.False(string.IsNullOrEmpty(_text) || _text.Contains("None Code"), _label.name + " reads \"" + _text + "\"");
		}
	}

	/// <summary>A window's own close tap: the close (OnClose) its window component answers.</summary>
	static void CloseByItsOwnTap(GameObject _window)
	{
		_window.GetComponent<ModalWindow>().OnClose();
		EngineHost.RunFrames(2);
		Assert.False(_window.activeSelf);
	}

	/// <summary>The result window's OK, then frames until the lobby is back.</summary>
	static void BackToLobby()
	{
		LobbyStart.RunUntil(() => Object.FindObjectOfType<ResultWindow>() != null, 30f);
		EngineHost.RunFrames(30);
		LobbyStart.Find<ResultWindow>().OnClickOk();
		LobbyStart.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int)LevelType.LT_LOBBY && !LoadingManager.IsNotChangeLevel(), 30f);
		EngineHost.RunFrames(10);
	}

	static bool BattleLoading()
	{
		return LoadingManager.GetLoadLevel() == (int)LevelType.LT_BATTLE_VIEW;
	}

	/// <summary>The player's arena placement: taps a usable character not yet placed on its panel, then a free cell of its grid.</summary>
	static void PlaceArenaChar()
	{
		List<BattleCharData> _deck = BattlePlayManager.GetOwnerBattleCharList();
		uint _index = ArenaManager.GetUsableCharList().First(_i => _deck.All(_c => _c.GetBattleInvenIndex() != _i));
		TeamType _owner = BattlePlayManager.GetOwnerTeam();
		LobbyStart.PlaceOnCell(Object.FindObjectsOfType<ArenaBattleUsableCharContain>().Single(_c => _c._teamType == _owner), _index, _deck.FindIndex(_c => _c.GetChar() == null), _owner);
	}

	/// <summary>
	/// The PVP menu's arena entry, its week result tapped through, its matching start; the battle's draft played (its start
	/// sent to arenaBattleStart).
	/// </summary>
	internal static ArenaBattleGuideContain StartArenaMatch(Host.Program.Session _session)
	{
		Open<ArenaMenuButtonLink>().OnClick();
		ArenaWindow _window = null;
		LobbyStart.RunUntil(() => (_window = Object.FindObjectOfType<ArenaWindow>()) != null && _window._objectWeekResultWindow.activeSelf);
		ArenaWeekResultWindow _weekResult = _window._objectWeekResultWindow.GetComponent<ArenaWeekResultWindow>();
		LobbyStart.RunUntil(() =>
		{
			_weekResult.OnClick();
			return !_weekResult.gameObject.activeSelf;
		}, 30f);
		GameObject.Find("MatchingButton").GetComponent<ArenaMatchingButton>().OnClickMatchingStart();
		LobbyStart.RunUntil(BattleLoading);
		return PlayArenaDraft(_session, "arenaBattleStart");
	}

	/// <summary>
	/// Scene 7's arena draft: in each of the player's turns, as many of its characters as the turn allows,
	/// each on a free cell, then the turn's end; until the battle's start request is sent (the _starts-th). Returns the draft's guide.
	/// </summary>
	internal static ArenaBattleGuideContain PlayArenaDraft(Host.Program.Session _session, string _startEndpoint, int _starts = 1)
	{
		ArenaBattleGuideContain _guide = null;
		LobbyStart.RunUntil(() =>
		{
			ArenaBattleManager _manager = ArenaBattleManager.instance;
			_guide = Object.FindObjectOfType<ArenaBattleGuideContain>() ?? _guide;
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
			return _session.Requests(_startEndpoint).Count >= _starts;
		}, 60f);
		return _guide;
	}

	[Fact]
	public void TheArenaOpensMatchesAndLoadsItsBattle()
	{
		using (Host.Program.Session _session = LobbyStart.Start())
		{
			// The PVP menu's arena entry reads its titles.
			ArenaMenuButtonLink _link = Open<ArenaMenuButtonLink>();
			Reads(_link._objectTitle, _link._objectTitleUnder, _link._objectSubTitle);
			_link.OnClick();
			ArenaWindow _window = null;
			LobbyStart.RunUntil(() => (_window = Object.FindObjectOfType<ArenaWindow>()) != null && _window._objectWeekResultWindow.activeSelf);
			Assert.Single(_session.Requests("arenaReward"));
			Assert.Equal(4, ArenaManager.GetRealUsableCharCount());
			// The week result's taps: its rewards (each with its line), then its close, which frees the back key.
			ArenaWeekResultWindow _weekResult = _window._objectWeekResultWindow.GetComponent<ArenaWeekResultWindow>();
			LobbyStart.RunUntil(() =>
			{
				_weekResult.OnClick();
				return !_weekResult.gameObject.activeSelf;
			}, 30f);
			Assert.False(BackButtonManager.IsBackButtonBlock());
			// The last reward shown read its line.
			Reads(_weekResult._objectCardParent);
			// The week result names the week's tier (rating 1000: bronze).
			Assert.Equal("Bronze", _weekResult._objectWeekResultEffect.GetComponent<ArenaWeekResultEffect>()._weekTiername.text);

			_window._objectRankingButton.GetComponent<ArenaPhaseRankingButton>().OnClickRanking();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<TopRankingWindow>() != null);
			// A row a ranker; the first opens that player's card; each window closes by its own close.
			TopRankingGridItem[] _rows = Object.FindObjectsOfType<TopRankingGridItem>().Where(_r => _r.gameObject.activeInHierarchy).ToArray();
			List<ArenaRankingDataBasic> _rankers = ArenaManager.GetArenaTopRankingList();
			Assert.Equal(_rankers.Count, _rows.Length);
			// Each row's labels read: its ranker's name.
			Assert.Equal(_rankers.Select(_r => _r.GetUserID()), _rows.Select(_r => _r._objectName.GetComponent<UILabel>().text));
			_rows[0].OnClickInfo();
			LobbyStart.RunUntil(() => _session.Requests("selectOtherUserData").Count == 1);
			Assert.Contains("\"user_index\":\"" + _rankers[0].GetOwnerIndex() + "\"", _session.Requests("selectOtherUserData")[0]);
			// The card names the player's guild.
			LobbyStart.RunUntil(() => Object.FindObjectOfType<GamePlayerInfoCardGuild>()?._labelGuildName.text == "Another");
			CloseByItsOwnTap(LobbyStart.Find<PlayerInfoCardWindow>().gameObject);
			CloseByItsOwnTap(LobbyStart.Find<TopRankingWindow>().gameObject);

			GameObject.Find("MatchingButton").GetComponent<ArenaMatchingButton>().OnClickMatchingStart();
			Reads(LobbyStart.Find<ArenaMachingWindow>()._objectState);
			LobbyStart.RunUntil(BattleLoading);
			Assert.Contains("\"arena_match_count\":\"1\"", _session.Requests("arenaMatch")[0]);
			Assert.Equal((int)BattleModeType.BATTLE_MODE_ARENA, BattlePlayManager.GetBattleModeType());
			Assert.Equal(4, ArenaManager.GetEnemyUsableCharList().Count);

			// Scene 7: the room server's stand-in takes the draft through its steps (the idle red side passes
			// its own); in each of its turns the player taps as many of its characters as the turn allows,
			// each then a free cell of its grid, and ends the turn; the battle starts and plays to its clear.
			ArenaBattleGuideContain _guide = PlayArenaDraft(_session, "arenaBattleStart");
			Assert.Equal(3, _session.Requests("arenaMatchDeckSetting").Count);
			// The draft's labels read: the opponent's turn and the characters left to place this turn, the player's turn timer (its seconds),
			// the order numbers shown and the input delay pop-up.
			Transform _widget = _guide.transform.parent;
			Reads(_guide._objectEnemyTurnProgress, _guide._objectProgressGuideText, ArenaBattleManager.instance._transformBattleReadyHighPanel.GetComponentInChildren<BattleReadyExtendArenaDelayPopup>(true)._objectDelayText);
			Assert.True(int.Parse(LobbyStart.Text(_widget.GetComponentsInChildren<ArenaBattleUsableCharContain>(true).Single(_c => _c._teamType == BattlePlayManager.GetOwnerTeam())._objectTurnRemainTime)) >= 0);
			GameObject[] _orders = _widget.GetComponentsInChildren<ArenaBattleSequenceItem>(true).Select(_i => _i._objectSequenceText).Where(_t => _t.activeSelf).ToArray();
			Assert.NotEmpty(_orders);
			Assert.All(_orders, _t => Assert.True(int.Parse(LobbyStart.Text(_t)) > 0));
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
			// The result's honor icon (the arena's daily reward) reads its caption.
			UILabel _honor = null;
			LobbyStart.RunUntil(() => (_honor = Object.FindObjectsOfType<CurrencyIcon>().FirstOrDefault(_i => _i._objectIcon.GetComponent<UISprite>().spriteName == "icon_arenapoint")?.GetComponentsInChildren<UILabel>().FirstOrDefault(_l => _l.name.StartsWith("RewardLabel"))) != null, 30f);
			Assert.Equal("Daily reward", _honor.text);
			// Back in the lobby, the arena window opens again.
			BackToLobby();
			Assert.True(LobbyStart.Find<ArenaWindow>().gameObject.activeInHierarchy);
		}
	}

	/// <summary>
	/// An arena match whose opponent left before the battle (reply overlay "enemyGaveUp": the battle's start answers the give-up):
	/// the give-up window says so, then sends the give-up clear (arenaGiveUpNoneBattleClear), whose win the result shows.
	/// </summary>
	[Fact]
	public void AnArenaBattleWhoseOpponentLeftIsWonByItsGiveUpClear()
	{
		using (Host.Program.Session _session = LobbyStart.Start("enemyGaveUp"))
		{
			StartArenaMatch(_session);
			ArenaEnemyGiveUpWindow _giveUp = null;
			LobbyStart.RunUntil(() => (_giveUp = Object.FindObjectOfType<ArenaEnemyGiveUpWindow>()) != null);
			Assert.Equal("Your opponent has left the match.", LobbyStart.Text(_giveUp._objectMessage));
			LobbyStart.RunUntil(() => _session.Requests("arenaGiveUpNoneBattleClear").Count == 1 && !_giveUp.gameObject.activeSelf);
			Assert.Contains("\"room_index\":\"1\"", _session.Requests("arenaGiveUpNoneBattleClear")[0]);
			Assert.Empty(_session.Requests("arenaBattleClear"));
			Assert.Equal(1030, ArenaManager.GetArenaRating());
			ResultWindow _result = null;
			LobbyStart.RunUntil(() => (_result = Object.FindObjectOfType<ResultWindow>()) != null && _result._objectArenaModeButtonList.activeSelf, 30f);
			Assert.Equal(30, ArenaManager.GetIncreaseRating());
			BackToLobby();
		}
	}

	[Fact]
	public void TheDuelStartsItsBattleWithTheServersEnemy()
	{
		using (Host.Program.Session _session = LobbyStart.Start())
		{
			Open<DuelManuButtonLink>().OnClick();
			LobbyStart.RunUntil(() => _session.Requests("duelReward").Count == 1 && _session.Requests("selectDuelBattleHistory").Count == 1 && _session.Requests("userDuelData").Count == 2);
			int _swords = UserDataManager.UserData.GetDuelSword();
			// Once the window's fade is over, the tier icon shows the player's rank and the start button the battle's swords.
			DuelModeWindow _window = LobbyStart.Find<DuelModeWindow>();
			DuelTierIcon _tier = null;
			LobbyStart.RunUntil(() => (_tier = _window.GetComponentInChildren<DuelTierIcon>()) != null && LobbyStart.Text(_tier._objectRank).Length > 0);
			Assert.Equal(DuelModeManager.GetDuelRank().ToString(), LobbyStart.Text(_tier._objectRank));
			Assert.Equal(DuelModeData.GetData()._duelSwordPoint.ToString(), LobbyStart.Text(_window._objectBattleStartButton.GetComponent<DuelModeWindowStartButton>()._objectCount));
			// It names the player's tier (rating 1200: bronze), shows its icon and the rating the next one (silver, 1300) needs.
			Assert.Equal("Bronze", _tier._labelTierName.text);
			Assert.Equal("tier_bronze", _tier._objectTierIcon.GetComponent<UISprite>().spriteName);
			Assert.Equal("To the next tier +100", _tier._labelNextRemainPointValue.text);
			// The week's rewards list the tiers, a row each, the ranked ones by their ranks; the player's own stands out by its background.
			_window.OnClickWeekReward();
			DuelRankingRewardItem[] _rewards = null;
			LobbyStart.RunUntil(() => (_rewards = _window.GetComponentsInChildren<DuelRankingRewardItem>()).Length == DuelModeData.GetTierBasicList().Count);
			Assert.Contains("11~50", _rewards.Select(_r => _r._lableLimitRank.text));
			Assert.Equal(new[] { "tier_bronze" }, _rewards.Where(_r => _r._spriteBackground.spriteName == _r._pointBack).Select(_r => _r._objectTierIcon.GetComponent<UISprite>().spriteName));
			Assert.All(_rewards.Where(_r => _r._labelTierName.text != "Bronze"), _r => Assert.Equal(_r._defaultBack, _r._spriteBackground.spriteName));

			_window.OnClickBattleStart();
			LobbyStart.RunUntil(BattleLoading);
			Assert.Single(_session.Requests("duelBattleStart"));
			Assert.Equal((int)BattleModeType.BATTLE_MODE_DUEL_PLAY, BattlePlayManager.GetBattleModeType());
			Assert.Equal(2, DuelModeManager.GetEnemySimpleBattleData().Count);
			Assert.Equal(_swords - DuelModeData.GetData()._duelSwordPoint, UserDataManager.UserData.GetDuelSword());

			// The duel's pause can't leave the battle: its home and return are hidden, and its unpause lets it go on.
			LobbyStart.RunUntil(() => BattlePlayManager.GetBattlePlayStateType() == BattlePlayStateType.BPST_BATTLE_PLAY, 30f);
			// The match title names both sides with their ratings and tiers.
			GameWidgetDuelMatchTitle _matchTitle = LobbyStart.Find<GameWidgetDuelMatchTitle>();
			Assert.Equal(new[] { "local", "Rating 1200", "rival", "Rating 1250" }, new[] { _matchTitle._labelBlueID.text, _matchTitle._labelBlueRating.text, _matchTitle._labelRedID.text, _matchTitle._labelRedRating.text });
			Assert.Equal("tier_bronze", _matchTitle._objectBlueTierIcon.GetComponent<UISprite>().spriteName);
			LobbyStart.Find<GameWidgetMain>().OnPauseButtonClick();
			GamePause _pause = LobbyStart.Find<GamePause>();
			Assert.False(_pause._objectHomeButton.activeSelf);
			Assert.False(_pause._objectReturnButton.activeSelf);
			_pause.GetComponent<ModalWindow>().OnClose();

			// Scene 7 plays the battle; the clear reports the side left standing, and the rating moves up
			// for the player's side, down for the other.
			LobbyStart.RunUntil(() => _session.Requests("duelBattleClear").Count > 0, 120f);
			TeamType _owner = BattlePlayManager.GetOwnerTeam();
			// The side left standing keeps a living attacker (a support, type 4, aside).
			TeamType _winner = BattlePlayManager.GetOwnerBattleCharList().Any(_c => _c.GetChar() != null && !_c.IsDie() && _c.GetChar()._type != (int)CharType.CT_RECOVERY) ? _owner : (_owner == TeamType.TEAM_BLUE ? TeamType.TEAM_RED : TeamType.TEAM_BLUE);
			Assert.Contains("\"battle_result\":\"" + (int)_winner + "\"", _session.Requests("duelBattleClear")[0]);
			LobbyStart.RunUntil(() => DuelModeManager.GetDuelRating() != 1200);
			Assert.Equal(_winner == _owner ? 15 : -15, DuelModeManager.GetIncreaseRating());
			Assert.Equal(1200 + DuelModeManager.GetIncreaseRating(), DuelModeManager.GetDuelRating());
			BackToLobby();
			Assert.True(LobbyStart.Find<DuelModeWindow>().gameObject.activeInHierarchy);
		}
	}

	[Fact]
	public void TheNewStarDuelShowsItsBansAndStartsItsBattle()
	{
		using (Host.Program.Session _session = LobbyStart.Start())
		{
			// The PVP button's lock tap tells where the mode opens; its box closes by its X.
			LobbyStart.Find<LobbyButtonBanState>().OnClickBanButton();
			MessageBox _box = LobbyStart.Find<MessageBox>();
			Assert.True(_box.gameObject.activeSelf);
			_box.OnClose();
			LobbyStart.RunUntil(() => !_box.gameObject.activeSelf);

			// The PVP menu's new-star entry reads its title and line.
			NewStarDuelModeButtonLink _link = Open<NewStarDuelModeButtonLink>();
			Reads(_link._objectTitle, _link._objectInfo);
			_link.OnClick();
			LobbyStart.RunUntil(() => _session.Requests("userNewStarDuelData").Count == 2);
			Assert.Single(_session.Requests("selectNewStarDuelBanList"));
			// The ban list holds heroes' unique codes: hero 1031's (103) this week.
			Assert.True(NewStarDuelManager.CheckBanChar(CharInfoData.GetCharBasicByCode(1031).GetUniqueCode()));
			Assert.False(NewStarDuelManager.CheckBanChar(CharInfoData.GetCharBasicByCode(1011).GetUniqueCode()));

			NewStarDuelWindow _window = LobbyStart.Find<NewStarDuelWindow>();
			_window.OnClickBanCharList();
			Assert.True(_window._objectBanCharListWindow.activeSelf);
			// A banned hero's info opens the lobby's hero card, which names him.
			NewStarDuelBanCharIcon _banned = _window._objectBanCharListWindow.GetComponentsInChildren<NewStarDuelBanCharIcon>().First();
			_banned.OnClickCharInfo();
			CharCardSimpleWindow _heroCard = LobbyStart.Find<CharCardSimpleWindow>();
			Assert.Equal(CharInfoData.GetCharBasicByUniqueCode(103)._name, _heroCard.GetComponentInChildren<CharDisplay>()._labelName.text);
			CloseByItsOwnTap(_heroCard.gameObject);
			CloseByItsOwnTap(_window._objectBanCharListWindow);
			// The popular heroes open on the new-star duel's tab, which asks for its heroes.
			_window.OnClickPopularChar();
			// Its duel tab and back, tapped before the first week is answered: the new-star tab's weeks are asked once each.
			GameObject[] _popularTabs = _window._objectPopularCharWindow.GetComponent<TabWindow>()._objectButtonList;
			_popularTabs[0].SendMessage("OnPress", true);
			_popularTabs[1].SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => _session.Requests("selectNewStarDuelCharRank").Count == 3);
			Assert.Equal("The heroes most picked in new star duels, by week.", LobbyStart.Text(_window._objectPopularCharWindow.GetComponent<PopularCharWindow>()._objectHelpText));
			// The new-star tab's gauges read the same shares of the top 50 (its reply's counts).
			PopularCharDuelContain _popular = Object.FindObjectsOfType<PopularCharDuelContain>().Single(_c => _c._tabType == PopularCharTabType.PCTT_NEWSTAR_DUEL);
			LobbyStart.RunUntil(() => _popular.GetComponentsInChildren<PopularCharGridItem>().Length > 0);
			Assert.Equal(new[] { "10.00%", "14.00%", "18.00%", "24.00%" }, _popular.GetComponentsInChildren<PopularCharGridItem>().Select(_h => LobbyStart.Text(_h._objectGaugeArray[0].GetComponent<PopularCharGauge>()._objectValue)).OrderBy(_v => _v));
			Assert.Equal(new[] { "0", "1", "2" }, _session.Requests("selectNewStarDuelCharRank").Select(_body => new JSONObject(_body).GetField("select_type").str));
			_window._objectPopularCharWindow.SendMessage("OnClose");

			// The mode's ranking (its two pages), a row a ranker.
			_window.OnClickTopRank();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<TopRankingWindow>() != null);
			Assert.Equal(2, _session.Requests("newStarDuelRankingList").Count);
			Assert.Equal(2, Object.FindObjectsOfType<TopRankingGridItem>().Count(_r => _r.gameObject.activeInHierarchy));
			CloseByItsOwnTap(LobbyStart.Find<TopRankingWindow>().gameObject);

			// The week's rewards list the mode's tiers (its help read), a row each with the rating it starts at.
			_window.OnClickWeekReward();
			DuelRankingRewardItem[] _rewards = null;
			LobbyStart.RunUntil(() => (_rewards = _window._objectRewardWindow.GetComponentsInChildren<DuelRankingRewardItem>()).Length == NewStarDuelData.GetTierBasicList().Count);
			Assert.Equal(new[] { "Bronze", "Silver" }, _rewards.Select(_r => _r._labelTierName.text).OrderBy(_n => _n));
			Assert.Contains("1300 pts", _rewards.Select(_r => _r._labelLimitRating.text));
			// Bronze's ranks run on from the rank of the tier above it in the mode's own tiers (silver: none).
			Assert.Equal("1~100", _rewards.Single(_r => _r._labelTierName.text == "Bronze")._lableLimitRank.text);
			Assert.Equal("Each tier's new star duel rewards are given at the end of the week.", LobbyStart.Text(_window._objectRewardWindow.GetComponentInChildren<DuelWeekRewardContain>()._objectHelpText));
			// Its battle-reward tab: each tier's random box (box 1) and honor, its icon and the tier's count.
			_window._objectRewardWindow.GetComponent<TabWindow>()._objectButtonList[1].SendMessage("OnPress", true);
			EngineHost.RunFrames(2);
			Assert.All(_rewards, _r => Assert.Equal("box_icon_1", _r.GetComponentInChildren<ItemIcon>()._objectIcon.GetComponent<UISprite>().spriteName));
			Assert.All(_rewards, _r => Assert.Equal("icon_arenapoint", _r.GetComponentInChildren<CurrencyIcon>()._objectIcon.GetComponent<UISprite>().spriteName));
			Assert.Equal(new[] { "10", "20" }, _rewards.Select(_r => LobbyStart.Text(_r.GetComponentInChildren<CurrencyIcon>()._objectCount)).OrderBy(_c => _c));

			// The saved deck's two characters: the start button takes the tap.
			Assert.Equal(2, BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true));
			Assert.True(_window._objectBattleStartButton.GetComponent<DuelModeWindowStartButton>()._collider.enabled);
			int _boxes = ItemInvenManager.GetItemInvenCountByCode(ItemType.IT_PRODUCT_RANDOM_BOX, 1);
			_window.OnClickBattleStart();
			LobbyStart.RunUntil(BattleLoading);
			Assert.Single(_session.Requests("newStarDuelBattleStart"));
			Assert.Equal((int)BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_PLAY, BattlePlayManager.GetBattleModeType());
			LobbyStart.RunUntil(() => _session.Requests("newStarDuelBattleClear").Count > 0, 120f);
			LobbyStart.RunUntil(() => NewStarDuelManager.UserInfo.DuelRating != 1200);
			Assert.Equal(1200 + NewStarDuelManager.GetIncreaseRating(), NewStarDuelManager.UserInfo.DuelRating);
			// The win pays the box its tab showed; the result shows it, its tap opens it (itemInvenRandomBoxUse) and
			// the box window closes on its own: a hero added, its icon among the rewards, and the mode's buttons.
			Assert.Equal(_boxes + 1, ItemInvenManager.GetItemInvenCountByCode(ItemType.IT_PRODUCT_RANDOM_BOX, 1));
			int _chars = CharInvenManager.GetCount();
			ResultReward _reward = null;
			LobbyStart.RunUntil(() => (_reward = Object.FindObjectOfType<ResultReward>()) != null && _reward._objectRandomBoxUseButton.activeInHierarchy, 30f);
			_reward.RandomBoxUse();
			ResultWindow _result = LobbyStart.Find<ResultWindow>();
			LobbyStart.RunUntil(() => _result._objectDuelModeButtonList.activeSelf, 30f);
			Assert.Equal("Fight", _result._objectDuelBattleStart.GetComponent<DuelModeWindowStartButton>()._labelStartText.text);
			Assert.Single(_session.Requests("itemInvenRandomBoxUse"));
			Assert.Equal(_chars + 1, CharInvenManager.GetCount());
			Assert.Equal(_boxes, ItemInvenManager.GetItemInvenCountByCode(ItemType.IT_PRODUCT_RANDOM_BOX, 1));
			Assert.Single(_reward._transformRewardIconParent.GetComponentsInChildren<IconStar>());
			BackToLobby();
			Assert.True(LobbyStart.Find<NewStarDuelWindow>().gameObject.activeInHierarchy);
		}
	}

	/// <summary>The duel window's shop button opens the shop on the duels' tab (the duel table's honor shop tab type, the shop's first tab).</summary>
	[Fact]
	public void TheDuelWindowsShopButtonOpensTheShopOnItsDuelTab()
	{
		using (Host.Program.Session _session = LobbyStart.Start())
		{
			Open<DuelManuButtonLink>().OnClick();
			DuelModeWindow _window = null;
			LobbyStart.RunUntil(() => (_window = Object.FindObjectOfType<DuelModeWindow>()) != null && _window._objectShopButton.activeInHierarchy);
			_window._objectShopButton.SendMessage("OnClick");
			TabWindow _tabs = LobbyStart.Find<ShopWindow>().GetComponent<TabWindow>();
			Assert.Equal(new[] { true, false, false }, _tabs._objectContainList.Select(_contain => _contain.activeSelf));
		}
	}

	/// <summary>
	/// The new-star duel with no deck and a week with no bans (reply overlay "emptyDuelDecks", its ban lists empty): the
	/// window goes on past its ban list to its duel data, its newbie window shows (its guide's name and line read) and
	/// its start button takes no tap; the duel, whose deck is empty too, shows its own newbie window.
	/// </summary>
	[Fact]
	public void TheNewStarDuelWithAnEmptyDeckCannotStart()
	{
		using (Host.Program.Session _session = LobbyStart.Start("emptyDuelDecks"))
		{
			Open<NewStarDuelModeButtonLink>().OnClick();
			NewStarDuelNewbieWindow _newbie = null;
			LobbyStart.RunUntil(() => (_newbie = Object.FindObjectOfType<NewStarDuelNewbieWindow>()) != null);
			Assert.Single(_session.Requests("selectNewStarDuelBanList"));
			Assert.NotEmpty(_session.Requests("userNewStarDuelData"));
			// Its guide's name and line read.
			Assert.All(new[] { _newbie._labelNpcName.text, _newbie._labelNpcMent.text }, _text => Assert.DoesNotContain("None Code", _text));
			Assert.False(LobbyStart.Find<NewStarDuelWindow>()._objectBattleStartButton.GetComponent<DuelModeWindowStartButton>()._collider.enabled);

			Open<DuelManuButtonLink>().OnClick();
			DuelNewbieWindow _duelNewbie = null;
			LobbyStart.RunUntil(() => (_duelNewbie = Object.FindObjectOfType<DuelNewbieWindow>()) != null);
			Assert.All(new[] { _duelNewbie._labelNpcName.text, _duelNewbie._labelNpcMent.text }, _text => Assert.DoesNotContain("None Code", _text));
		}
	}

	/// <summary>
	/// No swords (reply overlay "noDuelSwords"): the duel's and the new-star duel's start offer their swords for jewels, and the
	/// box's buy (shopBuy of the mode's sword goods) leaves the swords bought, with no battle started.
	/// </summary>
	[Fact]
	public void TheNoSwordsBoxBuysTheModesSwords()
	{
		using (Host.Program.Session _session = LobbyStart.Start("noDuelSwords"))
		{
			Open<DuelManuButtonLink>().OnClick();
			DuelModeWindow _duel = null;
			LobbyStart.RunUntil(() => (_duel = Object.FindObjectOfType<DuelModeWindow>()) != null && _session.Requests("userDuelData").Count == 2);
			_duel.OnClickBattleStart();
			BuyFromTheBox(_session, ShopGoodsData.GetDuelSwordGoodsDataBasic(), DuelModeData.GetData()._maxDuelSword, UserDataManager.UserData.GetDuelSword);

			Open<NewStarDuelModeButtonLink>().OnClick();
			NewStarDuelWindow _newStar = null;
			LobbyStart.RunUntil(() => (_newStar = Object.FindObjectOfType<NewStarDuelWindow>()) != null && _session.Requests("newStarDuelReward").Count == 1);
			EngineHost.RunFrames(10);
			_newStar.OnClickBattleStart();
			BuyFromTheBox(_session, ShopGoodsData.GetNewStarDuelSwordGoodsDataBasic(), NewStarDuelData.GetData()._maxNewStarDuelSword, UserDataManager.UserData.GetNewStarDuelSword);
			Assert.Empty(_session.Requests("duelBattleStart"));
			Assert.Empty(_session.Requests("newStarDuelBattleStart"));
		}
	}

	/// <summary>The no-swords box's buy: its OK sends shopBuy of the goods, which gives the swords the box names (the mode's maximum).</summary>
	static void BuyFromTheBox(Host.Program.Session _session, GoodsDataBasic _goods, int _boxSwords, System.Func<int> _swords)
	{
		EngineHost.RunFrames(5);
		GameObject _box = GameObject.Find("CurrencyUseMessageBox");
		Assert.True(_box.activeSelf);
		int _jewelry = UserDataManager.UserData.GetJewelry();
		int _count = _session.Requests("shopBuy").Count;
		_box.GetComponent<CurrencyUseMessageBox>().OnOk();
		LobbyStart.RunUntil(() => _swords() == _boxSwords);
		Assert.Contains("\"goods_index\":\"" + _goods._index + "\"", _session.Requests("shopBuy")[_count]);
		// The goods' price goes in jewels.
		Assert.Equal(_jewelry - _goods._buyCount, UserDataManager.UserData.GetJewelry());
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
			Reads(LobbyStart.Find<TopRankingWindow>()._objectHelpText);
			Assert.Equal("Duel ranking", LobbyStart.TutorialLesson(LobbyStart.Find<TopRankingWindow>()._objectTutorialButton));

			// The reply's two rankers (the second page has none), and one season row: the current season, the reply lists no past one.
			TopRankingGridItem[] _rows = Object.FindObjectsOfType<TopRankingGridItem>().Where(_r => _r.gameObject.activeInHierarchy).ToArray();
			Assert.Equal(2, _rows.Length);
			Reads(_rows.Select(_r => _r._objectScore).ToArray());
			Assert.Equal(1, Object.FindObjectsOfType<TopRankingSeasonGridItem>().Count(_r => _r._labelTitle.text.Length > 0));

			_rows[0].OnClickInfo();
			LobbyStart.RunUntil(() => _session.Requests("selectOtherUserData").Count == 1);
			LobbyStart.RunUntil(() => LobbyStart.Find<PlayerUserInfoContain>()._labelUserName.text == "rival");
			// The card's frame, thanks, guild and achievement labels read.
			PlayerUserInfoContain _info = LobbyStart.Find<PlayerUserInfoContain>();
			Reads(_info._otherUserLeaderFrameShowButton, _info._objectThankyouPoint, _info._objectGuild, _info._objectAchievement);
			// His achievement's picture is that of the highest score his 150 reaches (100).
			Assert.Equal("icon_score_100", _info._objectAchievement.GetComponent<UISprite>().spriteName);

			LobbyStart.Find<PlayerInfoCardWindow>()._objectButtonList[(int)GamePlayerInfoUITab.GPIUT_DUEL].SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => GamePlayerInfoManager.GetPlayerInfoCardByIndex(2).GetSimpleBattleDataList(GamePlayerInfoUITab.GPIUT_DUEL).Count == 2);
			// The duel tab shows his tier (rank 1 with rating 1250: bronze), its icon, his rating and rank; he has no last week's top.
			PlayerUserInfoDuelContain _duelTab = LobbyStart.Find<PlayerUserInfoDuelContain>();
			PlayerInfoDuelContaionDuelTier _duelTier = _duelTab._objectDuel.GetComponent<PlayerInfoDuelContaionDuelTier>();
			LobbyStart.RunUntil(() => _duelTier._objectTierName.activeSelf);
			Assert.Equal(new[] { "Bronze", "Rating 1250", "1" }, new[] { _duelTier._objectTierName, _duelTier._objectRating, _duelTier._objectRank }.Select(LobbyStart.Text));
			Assert.Equal("tier_bronze", _duelTier._objectTierIcon.GetComponent<UISprite>().spriteName);
			Assert.True(_duelTab._objectEndTopDuel.GetComponent<PlayerInfoDuelContaionDuelTier>()._objectEmptyText.activeSelf);
			// His deck: an icon a hero on the grid.
			GameObject _duelDeck = _duelTab._objectPlayerDeck.GetComponent<GamePlayerInfoDeck>()._objectDeckGrid;
			LobbyStart.RunUntil(() => _duelDeck.GetComponentsInChildren<IconStar>().Count(_i => _i._spriteStar.gameObject.activeSelf) == 2);

			_window.OnClickPopularChar();
			LobbyStart.RunUntil(() => _session.Requests("selectDuelCharRank").Count == 3);
			// The duel tab lists its heroes, a row each (named, ranked), under its help text.
			PopularCharDuelContain _popular = Object.FindObjectsOfType<PopularCharDuelContain>().Single(_c => _c._tabType == PopularCharTabType.PCTT_DUEL);
			PopularCharGridItem[] _heroes = null;
			LobbyStart.RunUntil(() => (_heroes = _popular.GetComponentsInChildren<PopularCharGridItem>()).Length > 0);
			Assert.Equal(PopularCharManager.GetPopularCharList(PopularCharTabType.PCTT_DUEL, CharType.CT_MAX).Count, _heroes.Length);
			Reads(_heroes.SelectMany(_h => new[] { _h._objectCharName, _h._objectRank }).ToArray());
			Assert.Equal("The heroes most picked in duels, by week.", LobbyStart.Text(LobbyStart.Find<PopularCharWindow>()._objectHelpText));
			// This week's gauges read the heroes' shares of the top 50 ranks' decks (the reply's counts 12, 9, 7 and 5).
			Assert.Equal(new[] { "10.00%", "14.00%", "18.00%", "24.00%" }, _heroes.Select(_h => LobbyStart.Text(_h._objectGaugeArray[0].GetComponent<PopularCharGauge>()._objectValue)).OrderBy(_v => _v));
			// A row's info opens the hero's card; its close closes it.
			_heroes[0].OnClickInfo();
			CharCardModalWindow _card = null;
			LobbyStart.RunUntil(() => (_card = Object.FindObjectOfType<CharCardModalWindow>()) != null);
			// Another's hero's card: its tutorial button opens that card's lesson.
			Assert.Equal("A hero's card", LobbyStart.TutorialLesson(_card._objectTutorialButton));
			_card.GetComponent<ModalWindow>().OnClose();

			// The ranking window's first-place button: the mode's first-place list (duelRankingTopList) in its own window.
			LobbyStart.Find<Top1stButton>().OnClickTop1stButton();
			Top1stRankingWindow _top1st = LobbyStart.Find<Top1stRankingWindow>();
			LobbyStart.RunUntil(() => _top1st._objectRankingGrid.GetComponentsInChildren<TopRankingGridItem>().Length == 2);
			Assert.Single(_session.Requests("duelRankingTopList"));
			// Its title, help and the rows' win streaks read.
			Reads(_top1st._objectTitle, _top1st._objectHelpText);
			Reads(_top1st._objectRankingGrid.GetComponentsInChildren<TopRankingGridItem>().Select(_r => _r._objectScore).ToArray());
			Assert.Equal(new[] { 1, 2 }, ModeTopRankingManager.GetModeTop1stRankingDictionary((int)TopRankingModeType.TRMT_RANK_DUEL).Select(_r => _r._rank));
			// A first place's row opens the card of the player it names.
			_top1st._objectRankingGrid.GetComponentsInChildren<TopRankingGridItem>().Single(_r => LobbyStart.Text(_r._objectName) == "champion").OnClickInfo();
			LobbyStart.RunUntil(() => _session.Requests("selectOtherUserData").Count == 2 && LobbyStart.Find<PlayerUserInfoContain>()._labelUserName.text == "champion");
			CloseByItsOwnTap(_top1st.gameObject);
		}
	}

	/// <summary>
	/// The arena window's panels: the rank, rating and daily wins read; the reward list window shows a row a tier
	/// (named) and closes by its own close; the registered characters' select window (rows of four, named) takes a
	/// tap on a registered character (out, counted), and its register saves the rest (arenaUsableCharSave), which the
	/// registered-character panel then shows, and whose help button shows their help; the AI modal closes by its own close.
	/// </summary>
	[Fact]
	public void TheArenaWindowListsItsRewardsAndSavesItsRegisteredCharacters()
	{
		using (Host.Program.Session _session = LobbyStart.Start())
		{
			Open<ArenaMenuButtonLink>().OnClick();
			LobbyStart.RunUntil(() => _session.Requests("arenaReward").Count == 1);
			Reads(LobbyStart.Find<ArenaNpcContain>()._objectNpcName);
			// The rank, rating and daily wins panel's labels read (the rating the player's).
			ArenaRewardInfoContain _info = LobbyStart.Find<ArenaRewardInfoContain>();
			Assert.Contains(ArenaManager.GetArenaRating().ToString(), _info._objectRating.GetComponent<UILabel>().text);
			Assert.DoesNotContain("None Code", _info._objectDailyWinRewardInfo.GetComponent<UILabel>().text);
			_info.OnClickRewardWindow();
			ArenaRewardListWindow _rewards = LobbyStart.Find<ArenaRewardListWindow>();
			// A row a tier, each named by its tier's rating.
			Assert.Equal(ArenaBattleInfoData.GetTierBasicList().Select(_t => "Rating " + _t._tierRating + " or more").OrderBy(_n => _n),
				Object.FindObjectsOfType<ArenaRankingRewardItem>().Where(_r => _r.gameObject.activeInHierarchy).Select(_r => _r._objectTierName.GetComponent<UILabel>().text).OrderBy(_n => _n));
			_rewards.OnClickClose();
			Assert.False(_rewards.gameObject.activeSelf);

			LobbyStart.Find<ArenaUsableCharContain>().OnClickRegisterChar();
			ArenaUsableCharSelectGridItem[] _selected = Object.FindObjectsOfType<ArenaUsableCharSelectGridItem>().Where(_c => _c.gameObject.activeInHierarchy && _c._objectSelect.activeSelf).ToArray();
			Assert.Equal(ArenaManager.GetUsableCharList().Count, _selected.Length);
			// The cells show their characters' names, in visible colours.
			Assert.All(_selected, _c => Assert.NotEmpty(LobbyStart.Text(_c._objectCharName)));
			Assert.All(_selected, _c => Assert.True(_c._objectCharName.GetComponent<UILabel>().color.a > 0f));
			// A cell's hero info opens the lobby's hero card, which names him; it closes by its own close.
			_selected[1].OnClickCharInfo();
			CharCardSimpleWindow _heroCard = LobbyStart.Find<CharCardSimpleWindow>();
			Assert.Equal(LobbyStart.Text(_selected[1]._objectCharName), _heroCard.GetComponentInChildren<CharDisplay>()._labelName.text);
			CloseByItsOwnTap(_heroCard.gameObject);
			_selected[0].OnClickCharIcon();
			// The select count follows the tap.
			Assert.Contains("(" + (_selected.Length - 1) + "/", LobbyStart.Find<ArenaUsableCharSelectItemList>()._objectSelectInfoText.GetComponent<UILabel>().text);
			LobbyStart.Find<ArenaUsableCharSelectItemList>().OnClickRegister();
			LobbyStart.RunUntil(() => !LobbyStart.Find<ArenaUsableCharContain>()._objectUsableCharSelectWindow.activeSelf);
			List<uint> _saved = ArenaManager.GetUsableCharList();
			Assert.Equal(3, _saved.Count);
			Assert.Contains("\"char_inven_index_list\":\"" + string.Concat(_saved.Select(_i => _i + "*")) + "\"", _session.Requests("arenaUsableCharSave").Single());
			Assert.Equal(3, Object.FindObjectsOfType<ArenaUsableCharIcon>().Count(_i => !_i._objectEmpty.activeSelf));
			// The registered characters' help button shows their help, which closes.
			GameObject.Find("UsableCharTooltipButton").SendMessage("OnClick");
			ArenaUsableCharTooltip _help = LobbyStart.Find<ArenaUsableCharTooltip>();
			Assert.Equal("Only your registered characters fight in arena matches: register 4 to 15 of them.", LobbyStart.Text(_help._objectHelpText));
			_help.OnClickClose();
			Assert.Null(Object.FindObjectOfType<ArenaUsableCharTooltip>());

			// The AI modal (the training button's) closes by its own close, and lists its AIs again when reopened.
			LobbyStart.Find<ArenaInfoContain>().OnClickTraining();
			CloseByItsOwnTap(LobbyStart.Find<ArenaModeAiModal>().gameObject);
			LobbyStart.Find<ArenaInfoContain>().OnClickTraining();
			LobbyStart.RunUntil(() => Object.FindObjectsOfType<ArenaAIListItem>().Count(_r => _r.gameObject.activeInHierarchy) == ArenaBattleInfoData.GetPvEArenaBattleAIBasicCount());
			// Each row shows its AI's stage name and rating.
			ArenaAIListItem[] _rows = Object.FindObjectsOfType<ArenaAIListItem>().Where(_r => _r.gameObject.activeInHierarchy).ToArray();
			Assert.Equal(ArenaBattleInfoData.GetPvEModeArenaBattleAIBasicList().Select(_a => _a._stageName).OrderBy(_n => _n), _rows.Select(_r => LobbyStart.Text(_r._objectStageName)).OrderBy(_n => _n));
			Reads(_rows.Select(_r => _r._objectRating).ToArray());
		}
	}

	/// <summary>
	/// The arena's AI training: the training button opens the AI modal, a row an AI of the AI table; a row's
	/// tap loads the AI arena's battle with the AI's deck on the enemy's side; the player's deck (the ready
	/// window's auto deck) starts it with no server request, and it plays to its result, which names the
	/// side left standing; the lobby then reopens the arena.
	/// </summary>
	[Fact]
	public void TheArenaTrainingPlaysABattleAgainstTheChosenAi()
	{
		using (Host.Program.Session _session = LobbyStart.Start())
		{
			Open<ArenaMenuButtonLink>().OnClick();
			LobbyStart.RunUntil(() => _session.Requests("arenaReward").Count == 1);
			LobbyStart.Find<ArenaInfoContain>().OnClickTraining();
			ArenaAIListItem[] _rows = null;
			LobbyStart.RunUntil(() => (_rows = Object.FindObjectsOfType<ArenaAIListItem>().Where(_r => _r.gameObject.activeInHierarchy).ToArray()).Length > 0);
			Assert.Equal(ArenaBattleInfoData.GetPvEArenaBattleAIBasicCount(), _rows.Length);

			_rows[0].OnClickSelect();
			LobbyStart.RunUntil(BattleLoading);
			Assert.Equal((int)BattleModeType.BATTLE_MODE_AI_ARENA, BattlePlayManager.GetBattleModeType());
			ArenaBattleAIBasic _ai = ArenaBattleInfoData.GetPvEModeArenaBattleAIBasicList().Single(_a => _a._stageName == ArenaManager.GetMatchEnemyID());
			Assert.Equal(_ai.GetDeckList().Select(_c => _c._code), BattlePlayManager.GetEnemyBattleCharList().Where(_c => _c.GetChar() != null).Select(_c => _c.GetChar()._code));

			LobbyStart.AutoDeckOnReadyScreen().OnMainButtonsByStartClick();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<ResultWindow>() != null, 60f);
			TeamType _owner = BattlePlayManager.GetOwnerTeam();
			// The side left standing keeps a living attacker (a support, type 4, aside).
			bool _ownerWon = BattlePlayManager.GetOwnerBattleCharList().Any(_c => _c.GetChar() != null && !_c.IsDie() && _c.GetChar()._type != (int)CharType.CT_RECOVERY);
			Assert.Equal(_ownerWon == (_owner == TeamType.TEAM_BLUE) ? ResultType.RESULT_BLUE_WIN : ResultType.RESULT_RED_WIN, BattlePlayManager.GetWinTeam());
			BackToLobby();
			Assert.True(LobbyStart.Find<ArenaWindow>().gameObject.activeInHierarchy);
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
			ArenaFriendlyMatchingButton _button = LobbyStart.Find<ArenaFriendlyMatchingButton>();
			Reads(_button._objectButtonText);
			LobbyStart.TapWhenOn(_button.gameObject);
			// One row a friend (selectFriendList's one, index 2), its name and last access read.
			ArenaFriendlyMatchGridItem _row = Object.FindObjectsOfType<ArenaFriendlyMatchGridItem>().Single();
			Reads(_row._objectUserName, _row._objectAccessTime);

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
	/// A friendly match invite from another player (his chat client's relay, as the game sends one: his name, then his index
	/// and eight zeros), once the arena has listed the player's registered characters: the lobby's event alarm names him;
	/// its accept asks, and the yes opens the matching window, which accepts the match with him and loads its battle.
	/// </summary>
	[Fact]
	public void AFriendlyMatchInviteFromTheChatIsAcceptedToItsBattle()
	{
		using (Host.Program.Session _session = LobbyStart.Start())
		using (System.Net.Sockets.UdpClient _other = new System.Net.Sockets.UdpClient(new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, 0)))
		{
			Open<ArenaMenuButtonLink>().OnClick();
			LobbyStart.RunUntil(() => _session.Requests("arenaReward").Count == 1 && _session.Requests("arenaUsableCharSelect").Count == 1);
			_other.Client.ReceiveTimeout = 5000;
			CommunityTests.UntilInChannel(_session);
			CommunityTests.Send(_other, "{\"t\":\"2\",\"u\":\"2\",\"i\":\"rival\",\"g\":\"0\"}");
			CommunityTests.Receive(_other);
			CommunityTests.Send(_other, "{\"t\":\"5\",\"u\":\"2\",\"tu\":\"" + UserDataManager.UserData.GetUserIndex() + "\",\"st\":\"" + (int)ChannelRelayType.CRT_ARENA_INVITE + "\",\"s\":\"rival@2*0*0*0*0*0*0*0*0\"}");
			// Relays are taken after ChatInfoData's relay wait (a minute).
			EngineHost.frameStep = 1f;
			LobbyEventAlarm _alarm = LobbyStart.Find<LobbyEventAlarm>();
			LobbyStart.RunUntil(() => LobbyStart.Text(_alarm._objectMessage) == "rival invites you to a friendly match.", 30f);
			EngineHost.frameStep = 1f / 30f;

			_alarm.OnClickAccept();
			MessageBox _box = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();
			LobbyStart.RunUntil(() => _box.gameObject.activeInHierarchy);
			Assert.Equal("rival invites you to a friendly match. Accept?", _box._labelMent.text);
			_box.OnOk();
			LobbyStart.RunUntil(BattleLoading);
			Assert.Contains("\"target_owner_index\":\"2\"", _session.Requests("arenaFriendlyMatch").Single());
			Assert.Equal((int)BattleModeType.BATTLE_MODE_ARENA_FRIENDLY, BattlePlayManager.GetBattleModeType());
		}
	}

	/// <summary>
	/// The arena's battle history: the window lists the last phase's matches (arenaPrevPhaseBattleHistory)
	/// with their view counts (arenaBattleHistoryViewCount); a row's detail window asks for the match's
	/// replay data (arenaBattleHistoryData) and loads the replay's battle, whose end names the winner and the loser.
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
			Assert.Contains(Object.FindObjectsOfType<BattleHistoryTabItem>(), _tab => LobbyStart.Text(_tab._objectTitle) == "Arena");
			ArenaBattleHistoryBasic _match = BattleHistoryManager.GetArenaHistoryBasicList(1, 3).Single();
			Assert.Equal(5, _match.ViewCount);
			// The row's and its detail's labels read.
			Reads(_row._objectTitle, _row._objectViewCount, _row._objectBlueID, _row._objectRedID, _row._objectBlueRating, _row._objectRedRating);

			LobbyStart.TapWhenOn(_row._objectInfoButton);
			ArenaBattleHistoryDetailWindow _detail = LobbyStart.Find<ArenaBattleHistoryDetailWindow>();
			Reads(_detail._objectTitle, _detail._objectBlueID, _detail._objectRedID, _detail._objectBlueRating, _detail._objectRedRating);
			_detail.OnClickShowHistory();
			LobbyStart.RunUntil(BattleLoading);
			Assert.Contains("\"battle_index\":\"101\"", _session.Requests("arenaBattleHistoryData")[0]);
			Assert.Equal((int)BattleModeType.BATTLE_MODE_ARENA_HISTORY, BattlePlayManager.GetBattleModeType());
			Assert.Equal(7, _match.RandSeed);
			// Its intro names both players.
			BattleReadyExtendArenaHistoryMatchEffect _intro = null;
			LobbyStart.RunUntil(() => (_intro = Object.FindObjectOfType<BattleReadyExtendArenaHistoryMatchEffect>()) != null, 30f);
			Assert.Equal(new[] { "rival", "champion" }, new[] { _intro._objectBlueID, _intro._objectRedID }.Select(LobbyStart.Text));
			// Scene 7 places both recorded decks and plays the replay to its end banner, which names the recorded winner (blue).
			HistoryBattleEnd _end = null;
			LobbyStart.RunUntil(() => (_end = Object.FindObjectOfType<HistoryBattleEnd>()) != null, 120f);
			Assert.Equal(new[] { "Victory", "Defeat" }, new[] { _end._labelBlueResult.text, _end._labelRedResult.text });
		}
	}

	/// <summary>
	/// The tournament's open week (reply overlay "tournament": the entry week over): the arena link opens the
	/// tournament window, which takes the tournament and cheer info; its group list selects the first group,
	/// whose entry list (arenaTournamentEntryInfoList) fills the bracket's first match, and whose refresh asks for it again.
	/// In the match's detail (before the group round, group 1's "rival" cheered), the champion vote on "rival"
	/// (arenaTournamentCheer, type 2) locks his cheer's cancel until the vote's cancel (arenaTournamentCheerCancel); the cheer's
	/// cancel frees the group, whose other player "champion" is then cheered, as the cheer button's status window shows.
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
			// The guide names himself and tells the tournament's help line.
			ArenaNpcContain _npc = LobbyStart.Find<ArenaTournamentWindow>()._objectNpcContain.GetComponent<ArenaNpcContain>();
			Assert.Equal(new[] { "Guide", "Win your matches to go up the tournament. The champion takes the top reward." }, new[] { LobbyStart.Text(_npc._objectNpcName), _npc._contentLabel.text });
			// The bracket (titled) and its first-round matches: one shows both players' names and ranks.
			ArenaTournamentMatchInfoItem[] _matches = null;
			LobbyStart.RunUntil(() => (_matches = Object.FindObjectsOfType<ArenaTournamentMatchInfoItem>().Where(_i => _i._objectPlayerName1.activeSelf && _i._objectPlayerName2.activeSelf).ToArray()).Length == 1);
			Assert.Equal(new[] { _group.GetPlayerInfo(1).Name, _group.GetPlayerInfo(2).Name }, new[] { LobbyStart.Text(_matches[0]._objectPlayerName1), LobbyStart.Text(_matches[0]._objectPlayerName2) });
			Reads(LobbyStart.Find<ArenaTournamentMatchInfoContain>()._objectGroupTitle, _matches[0]._objectPlayerRank1, _matches[0]._objectPlayerRank2);
			// The bracket's refresh (its tap) asks for the group's matches again, then waits its cool time (15 seconds), greyed:
			// a tap meanwhile asks nothing.
			ArenaTournamentRefreshButton _refresh = LobbyStart.Find<ArenaTournamentRefreshButton>();
			Assert.Equal("Refresh", LobbyStart.Text(_refresh._objectButtonText));
			LobbyStart.UntilAnswered();
			int _asked = _session.Requests("arenaTournamentEntryInfoList").Count;
			_refresh.SendMessage("OnClick");
			Assert.Equal("15s", LobbyStart.Text(_refresh._objectButtonText));
			LobbyStart.RunUntil(() => _session.Requests("arenaTournamentEntryInfoList").Count == _asked + 1);
			Assert.Contains("\"group_index\":\"1\"", _session.Requests("arenaTournamentEntryInfoList").Last());
			Assert.False(_refresh.GetComponent<BoxCollider>().enabled);
			_refresh.SendMessage("OnClick");
			LobbyStart.UntilAnswered();
			Assert.Equal(_asked + 1, _session.Requests("arenaTournamentEntryInfoList").Count);
			// The match's tap opens its detail, which names both players.
			_matches[0].OnClickMatchInfo();
			ArenaTournamentMatchDetailInfoWindow _detail = LobbyStart.Find<ArenaTournamentMatchDetailInfoWindow>();
			Assert.Equal(new[] { "rival", "champion" }, new[] { _detail._objectPlayerDetailInfo1, _detail._objectPlayerDetailInfo2 }.Select(_d => LobbyStart.Text(_d.GetComponent<ArenaTournamentPlayerDetailInfo>()._objectPlayerName)));
			// Once his details are in (his duel tier), the champion's info opens his card: his name and level.
			ArenaTournamentPlayerDetailInfo _champion = _detail._objectPlayerDetailInfo2.GetComponent<ArenaTournamentPlayerDetailInfo>();
			LobbyStart.RunUntil(() => LobbyStart.Text(_champion._objectDuelTierName) is string _tier && _tier.Length > 0 && _tier != "-");
			_champion._objectInfoButton.SendMessage("OnClick");
			PlayerUserInfoContain _card = null;
			LobbyStart.RunUntil(() => (_card = Object.FindObjectOfType<PlayerUserInfoContain>()) != null && _card._labelUserName.text == "champion");
			Assert.Contains("\"user_index\":\"3\"", _session.Requests("selectOtherUserData").Last());
			Assert.EndsWith("12", _card._labelUserLevel.text);
			CloseByItsOwnTap(LobbyStart.Find<PlayerInfoCardWindow>().gameObject);

			ArenaTournamentPlayerDetailInfo _rival = _detail._objectPlayerDetailInfo1.GetComponent<ArenaTournamentPlayerDetailInfo>();
			System.Func<GameObject, bool> _enabled = _button => _button.activeSelf && _button.GetComponent<ButtonEnable>()._collider.enabled;
			Assert.Equal(new[] { true, true, false }, new[] { _rival._objectCheerCancelButton, _rival._objectChampionVoteButton, _champion._objectCheerButton }.Select(_enabled));
			// The champion's cheer, off while the rival is cheered, takes no tap.
			_champion._objectCheerButton.SendMessage("OnClick");
			_rival._objectChampionVoteButton.SendMessage("OnClick");
			LobbyStart.RunUntil(() => _enabled(_rival._objectChampionVoteCancelButton));
			Assert.Contains("\"cheer_type\":\"2\",\"target_owner_index\":\"2\",\"group_index\":\"1\"", _session.Requests("arenaTournamentCheer").Single());
			Assert.False(_enabled(_rival._objectCheerCancelButton));
			_rival._objectChampionVoteCancelButton.SendMessage("OnClick");
			LobbyStart.RunUntil(() => _enabled(_rival._objectChampionVoteButton));
			Assert.Contains("\"cheer_type\":\"2\"", _session.Requests("arenaTournamentCheerCancel").Single());
			Assert.Equal(0u, ArenaTournamentManager.ChampionCheerTargetOwnerIndex);
			_rival._objectCheerCancelButton.SendMessage("OnClick");
			LobbyStart.RunUntil(() => _enabled(_champion._objectCheerButton) && _enabled(_rival._objectCheerButton));
			Assert.Contains("\"cheer_type\":\"1\",\"target_owner_index\":\"2\"", _session.Requests("arenaTournamentCheerCancel")[1]);
			_champion._objectCheerButton.SendMessage("OnClick");
			LobbyStart.RunUntil(() => _enabled(_champion._objectCheerCancelButton));
			Assert.Contains("\"cheer_type\":\"1\",\"target_owner_index\":\"3\",\"group_index\":\"1\"", _session.Requests("arenaTournamentCheer")[1]);
			Assert.False(_enabled(_rival._objectCheerButton));
			CloseByItsOwnTap(_detail.gameObject);

			// The group cells run sideways, nine apart, each titled (a group's with its cheered player); the second picks group 2.
			ArenaTournamentGroupGridItem[] _cells = Object.FindObjectsOfType<ArenaTournamentGroupGridItem>().Where(_c => _c.gameObject.activeInHierarchy).OrderBy(_c => _c.transform.localPosition.x).ToArray();
			Assert.Equal(9, _cells.Select(_c => _c.transform.localPosition.x).Distinct().Count());
			Assert.All(_cells, _c => Reads(_c._objectGroupTitle.activeSelf ? _c._objectGroupTitle : _c._objectUpperRoundGroupTitle));
			Reads(_cells.Where(_c => _c._objectCheerUserName.activeSelf).Select(_c => _c._objectCheerUserName).ToArray());
			_cells[1].OnClickSelect();
			LobbyStart.RunUntil(() => _session.Requests("arenaTournamentEntryInfoList").Any(_r => _r.Contains("\"group_index\":\"2\"")));

			// The cheer button counts the one cheer of the 16 groups and the champion; its window shows a cell a group:
			// the cheered group's names its player (moved to "champion"), the others read empty, and the champion is not cheered.
			ArenaTournamentCheerStatusButton _cheer = LobbyStart.Find<ArenaTournamentWindow>()._objectCheerStatusButton.GetComponent<ArenaTournamentCheerStatusButton>();
			Assert.Equal("1/17", LobbyStart.Text(_cheer._objectCheerStatus));
			_cheer.OnClickCheerStatus();
			ArenaTournamentCheerStatusWindow _status = LobbyStart.Find<ArenaTournamentCheerStatusWindow>();
			// Its cheer reward button, with no reward to take, takes no tap.
			int _cheerRewards = _session.Requests("arenaTournamentCheerReward").Count;
			_status._objectCheerCompleteRewardButton.SendMessage("OnClick");
			LobbyStart.UntilAnswered();
			Assert.Equal(_cheerRewards, _session.Requests("arenaTournamentCheerReward").Count);
			ArenaTournamentGroupGridItem[] _statusCells = _status.GetComponentsInChildren<ArenaTournamentGroupGridItem>();
			Assert.Equal(16, _statusCells.Length);
			Assert.Equal("champion", LobbyStart.Text(_statusCells[0]._objectCheerUserName));
			Assert.All(_statusCells.Skip(1), _c => Assert.Equal("Empty", LobbyStart.Text(_c._objectGroupTitle)));
			Assert.Equal("Not cheered", LobbyStart.Text(_status._objectChampionCheerName));
			Reads(_statusCells.Select(_c => _c._objectGroupTitle).Append(_status._objectChampionCheerName).ToArray());
			// Its help shows its line and closes by its own close.
			_status.OnClickHelpTooltip();
			ArenaTournamentCheerHelpTooltip _help = LobbyStart.Find<ArenaTournamentCheerHelpTooltip>();
			Assert.StartsWith("Cheer one player", _help.GetComponentInChildren<UILabel>().text);
			_help.OnClickClose();
			Assert.False(_help.gameObject.activeSelf);
			_status.OnClickClose();

			// The tournament's reward list: its battle tab shows the champion's and the runner-up's rewards (the final's win and
			// loss) above the rounds'; its cheer tab a row a number of right cheers (the reward shared by the 10 cheers' users)
			// and no last cheer reward; it closes by its own close. Its friendly list, with the four registered characters, shows
			// the player's friend.
			ArenaTournamentWindow _tournament = LobbyStart.Find<ArenaTournamentWindow>();
			_tournament.OnClickRewardList();
			GameObject _rewards = _tournament._objectRewardListWindow;
			TabWindow _rewardTabs = _rewards.GetComponent<TabWindow>();
			_rewardTabs._objectButtonList[0].SendMessage("OnPress", true);
			ArenaTournamentBattleRewardGridItem[] _rounds = null;
			LobbyStart.RunUntil(() => (_rounds = _rewards.GetComponentsInChildren<ArenaTournamentBattleRewardGridItem>()).Length == 7 && LobbyStart.Text(_rounds[0]._objectTitle) != "");
			_rounds = _rounds.OrderByDescending(_row => _row.transform.localPosition.y).ToArray();
			Assert.Equal(new[] { "Winner", "Runner-up", "You reached Semifinals.", "You reached Quarterfinals.", "You reached Round of 16.", "You reached Round of 32.", "You reached Round of 64." }, _rounds.Select(_row => LobbyStart.Text(_row._objectTitle)));
			Assert.Equal(new[] { true, false }, _rounds.Take(2).Select(_row => _row._objectChampionIcon.activeSelf));
			Assert.Equal(new[] { "1,000", "500", "700" }, _rounds.Take(3).Select(_row => LobbyStart.Text(_row.GetComponentInChildren<CurrencyIcon>()._objectCount)));
			_rewardTabs._objectButtonList[1].SendMessage("OnPress", true);
			// Once the list has placed its rows (a frame after its tab shows), the table's one row shows.
			EngineHost.RunFrames(5);
			ArenaTournamentCheerRewardGridItem _cheerReward = _rewards.GetComponentsInChildren<ArenaTournamentCheerRewardGridItem>().Single();
			Assert.Equal("1 right cheers", LobbyStart.Text(_cheerReward._objectTitle));
			Assert.Equal(new[] { "15,000", "150" }, _cheerReward.GetComponentsInChildren<CurrencyIcon>().Select(_icon => LobbyStart.Text(_icon._objectCount)));
			Assert.Null(_rewards.GetComponentInChildren<ArenaTournamentBattleRewardGridItem>());
			Assert.True(_rewards.GetComponentInChildren<ArenaTournamentPrevCheerRewardInfo>()._objectEmptyMessage.activeSelf);
			CloseByItsOwnTap(_rewards);
			_tournament.GetComponentInChildren<ArenaFriendlyMatchingButton>().OnClickFriendlyMatching();
			ArenaFriendlyMatchGridItem _friend = null;
			LobbyStart.RunUntil(() => (_friend = _tournament._objectFriendlyMatchListWindow.GetComponentInChildren<ArenaFriendlyMatchGridItem>()) != null);
			Reads(_friend._objectUserName);
		}
	}

	/// <summary>
	/// The duel deck set to its lowest-level hero (the deck setting's deck-out takes the others off their cells, the short
	/// deck saved by its box's OK) loses the duel: the clear sends the loss, the result reads "Defeat", the rating gains nothing.
	/// </summary>
	[Fact]
	public void ADuelLostByOneWeakHeroReadsDefeatWithNoRatingGain()
	{
		using (Host.Program.Session _session = LobbyStart.Start())
		{
			Open<DuelManuButtonLink>().OnClick();
			DuelModeWindow _window = null;
			LobbyStart.RunUntil(() => (_window = Object.FindObjectOfType<DuelModeWindow>()) != null && _window._objectDeckSettingButton.activeSelf);
			_window.OnClickDeckSetting();
			BattleReadyExtendWindow _ready = null;
			LobbyStart.RunUntil(() => (_ready = Object.FindObjectOfType<BattleReadyExtendWindow>()) != null && _ready._objectMainButtons.activeInHierarchy);
			LobbyStart.CharList(_ready);
			LobbyStart.Find<BattleReadyExtendDeckOutButton>().OnPressButton();
			List<BattleCharData> _deck = BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList();
			int _weakest = _deck.Where(_c => _c.GetChar() != null).Min(_c => _c.GetLevel());
			foreach (int _cell in Enumerable.Range(0, _deck.Count).Where(_i => _deck[_i].GetChar() != null && _deck[_i].GetLevel() > _weakest).ToList())
			{
				LobbyStart.TouchCell(_cell, false);
				LobbyStart.TouchCell(_cell, true);
				EngineHost.RunFrames(2);
			}
			Assert.Equal(1, BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true));
			LobbyStart.TapWhenOn(_ready._objectMainButtons.GetComponent<BattleReadyExtendMainButtons>()._objectDuelDeckSave);
			MessageBox _short = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();
			LobbyStart.RunUntil(() => _short.gameObject.activeInHierarchy);
			_short.OnOk();
			// Back to the duel's main once the save's reply has made the one hero the duel deck.
			LobbyStart.RunUntil(() => CharDeckManager.GetDuelDeck().Count(_c => _c.GetInvenIndex() != 0) == 1);
			_window.OnClickDuelMain();
			LobbyStart.RunUntil(() => _window._objectBattleStartButton.activeSelf);
			_window.OnClickBattleStart();
			LobbyStart.RunUntil(() => _session.Requests("duelBattleClear").Count > 0, 120f);
			ResultTitle _title = null;
			LobbyStart.RunUntil(() => (_title = Object.FindObjectOfType<ResultTitle>()) != null && (_title._objectWin.activeSelf || _title._objectLose.activeSelf), 30f);

			Assert.Contains("\"battle_result\":\"2\"", _session.Requests("duelBattleClear")[0]);
			Assert.False(_title._objectWin.activeSelf);
			Assert.Equal("Defeat", LobbyStart.Text(_title._objectLose));
			Assert.True(DuelModeManager.GetIncreaseRating() < 0);
			Assert.Equal(1200 + DuelModeManager.GetIncreaseRating(), DuelModeManager.GetDuelRating());
		}
	}

	/// <summary>
	/// An arena battle's draft: the emoticon button opens its select window, whose first cell shows that emoticon over the
	/// player's side; the give-up button's box asks in its words, and its yes sends arenaGiveUp and takes the player back to the lobby.
	/// </summary>
	[Fact]
	public void AnArenaBattleShowsAnEmoticonAndIsGivenUp()
	{
		using (Host.Program.Session _session = LobbyStart.Start())
		{
			Open<ArenaMenuButtonLink>().OnClick();
			LobbyStart.RunUntil(() => _session.Requests("arenaReward").Count == 1);
			LobbyStart.Find<ArenaMatchingButton>().OnClickMatchingStart();
			LobbyStart.RunUntil(BattleLoading);
			ArenaBattleEmoticonButton _button = null;
			LobbyStart.RunUntil(() => (_button = Object.FindObjectOfType<ArenaBattleEmoticonButton>()) != null && ArenaBattleManager.instance != null, 30f);
			_button.SendMessage("OnClick");
			Object.FindObjectsOfType<ArenaBattleEmoticonGridItem>().OrderBy(_c => _c.transform.localPosition.x).First().OnClickEmoticonSend();
			ArenaBattleEmoticonContain _contain = LobbyStart.Find<ArenaBattleEmoticonContain>();
			Transform _side = BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE ? _contain._transformBlueEmoticon : _contain._transformRedEmoticon;
			Assert.Equal("ArenaEmoticon1", _side.GetComponentInChildren<ArenaEmoticonAnimationPlay>().name);
			Assert.False(_contain._objectEmoticonSelectWindow.activeSelf);
			// During its cool time the button takes no tap.
			_button.SendMessage("OnClick");
			Assert.False(_contain._objectEmoticonSelectWindow.activeSelf);

			LobbyStart.Find<GameWidgetArena>().OnClickGiveUp();
			MessageBox _box = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();
			LobbyStart.RunUntil(() => _box.gameObject.activeInHierarchy);
			Assert.Equal("Give up this arena battle? It counts as a loss.", _box._labelMent.text);
			_box.OnOk();
			LobbyStart.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == (int)LevelType.LT_LOBBY && !LoadingManager.IsNotChangeLevel(), 30f);
			Assert.Contains("\"room_index\":\"1\"", _session.Requests("arenaGiveUp").Single());
		}
	}

	/// <summary>
	/// A past season (reply overlay "pastSeason": the new-star ranking's season 2 with season 1 behind it): the new-star ranking's
	/// season 1 cell lists that season's rows (newStarDuelRankingListBySeason); the first-place button lists the mode's
	/// first places (newStarDuelRankingTopList), and from the arena window's ranking the arena's (arenaRankingTopList).
	/// </summary>
	[Fact]
	public void APastSeasonAndTheFirstPlacesListTheirRows()
	{
		using (Host.Program.Session _session = LobbyStart.Start("pastSeason"))
		{
			Open<NewStarDuelModeButtonLink>().OnClick();
			NewStarDuelWindow _window = null;
			LobbyStart.RunUntil(() => (_window = Object.FindObjectOfType<NewStarDuelWindow>()) != null && _session.Requests("userNewStarDuelData").Count == 2);
			_window.OnClickTopRank();
			TopRankingWindow _ranking = null;
			LobbyStart.RunUntil(() => (_ranking = Object.FindObjectOfType<TopRankingWindow>()) != null);
			Object.FindObjectsOfType<TopRankingSeasonGridItem>().Single(_c => _c._labelTitle.text == "Season 1").OnClickSeasonGridItem();
			LobbyStart.RunUntil(() => _session.Requests("newStarDuelRankingListBySeason").Count == 1);
			Assert.Contains("\"season\":\"1\"", _session.Requests("newStarDuelRankingListBySeason")[0]);
			TopRankingGridItem[] _rows = null;
			LobbyStart.RunUntil(() => (_rows = _ranking._objectRankingGrid.GetComponentsInChildren<TopRankingGridItem>()).Length == 3);
			Assert.Equal(new[] { "champion", "rival", "local" }, _rows.OrderBy(_r => int.Parse(LobbyStart.Text(_r._objectRankItem.GetComponent<TopRankingGridItemRank>()._objectRank))).Select(_r => LobbyStart.Text(_r._objectName)));
			Assert.Equal("Rankings reset every week.", LobbyStart.Text(_ranking._objectHelpText));
			// The first one's card, its new-star duel tab: his deck (otherUserNewStarDuelDeckList), an icon a hero on the deck's grid.
			_rows.OrderBy(_r => int.Parse(LobbyStart.Text(_r._objectRankItem.GetComponent<TopRankingGridItemRank>()._objectRank))).First().OnClickInfo();
			PlayerInfoCardWindow _card = null;
			LobbyStart.RunUntil(() => (_card = Object.FindObjectOfType<PlayerInfoCardWindow>()) != null && _session.Requests("selectOtherUserData").Count == 1);
			_card._objectButtonList[(int)GamePlayerInfoUITab.GPIUT_NEWSTAR_DUEL].SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => _session.Requests("otherUserNewStarDuelDeckList").Count == 1);
			Assert.Contains("\"user_index\":\"3\"", _session.Requests("otherUserNewStarDuelDeckList")[0]);
			GameObject _deckGrid = LobbyStart.Find<PlayerUserInfoNewStarDuelContain>()._objectPlayerDeck.GetComponent<GamePlayerInfoDeck>()._objectDeckGrid;
			LobbyStart.RunUntil(() => _deckGrid.GetComponentsInChildren<IconStar>().Count(_i => _i._spriteStar.gameObject.activeSelf) == 2);
			CloseByItsOwnTap(_card.gameObject);

			LobbyStart.Find<Top1stButton>().OnClickTop1stButton();
			Top1stRankingWindow _top1st = LobbyStart.Find<Top1stRankingWindow>();
			LobbyStart.RunUntil(() => _top1st._objectRankingGrid.GetComponentsInChildren<TopRankingGridItem>().Length == 2);
			Assert.Single(_session.Requests("newStarDuelRankingTopList"));
			Assert.Equal(new[] { 1, 2 }, ModeTopRankingManager.GetModeTop1stRankingDictionary((int)TopRankingModeType.TRMT_RANK_NEW_STAR_DUEL).Select(_r => _r._rank));
			CloseByItsOwnTap(_top1st.gameObject);
			CloseByItsOwnTap(_ranking.gameObject);

			Open<ArenaMenuButtonLink>().OnClick();
			LobbyStart.RunUntil(() => _session.Requests("arenaReward").Count == 1);
			LobbyStart.Find<ArenaPhaseRankingButton>().OnClickRanking();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<TopRankingWindow>() != null);
			LobbyStart.Find<Top1stButton>().OnClickTop1stButton();
			LobbyStart.RunUntil(() => _top1st._objectRankingGrid.GetComponentsInChildren<TopRankingGridItem>().Length == 2);
			Assert.Single(_session.Requests("arenaRankingTopList"));
			Assert.Equal("Tournament champions", LobbyStart.Text(_top1st._objectTitle));
			Assert.Equal(new[] { "champion", "rival" }, ModeTopRankingManager.GetModeTop1stRankingDictionary((int)TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT).Select(_r => _r._name));
			CloseByItsOwnTap(_top1st.gameObject);
			// The arena's last season (arenaRankingListBySeason): its third row reads the bracket its player reached.
			_ranking = LobbyStart.Find<TopRankingWindow>();
			Object.FindObjectsOfType<TopRankingSeasonGridItem>().Single(_c => _c._labelTitle.text == "Last season").OnClickSeasonGridItem();
			// (The window's rows are the new-star season's until the arena's come: the same players, the third's rank "3".)
			LobbyStart.RunUntil(() => _ranking._objectRankingGrid.GetComponentsInChildren<TopRankingGridItem>().Where(_r => LobbyStart.Text(_r._objectName) == "local").Select(_r => LobbyStart.Text(_r._objectRankItem.GetComponent<TopRankingGridItemRank>()._objectRank)).SequenceEqual(new[] { "Top 4" }));
			Assert.Contains("\"season\":\"1\"", _session.Requests("arenaRankingListBySeason").Single());
		}
	}

	/// <summary>
	/// The tournament's alarm while the player's match is ready (reply overlay "matchWaiting": ten minutes left): once the
	/// tournament's entry has told the game so and its waiting room is left, the campaign's ready screen shows the alarm,
	/// whose tap asks to go and leads back to the lobby's tournament (its waiting room); left again, the lobby shows the
	/// alarm too, whose tap moves to the tournament window.
	/// </summary>
	[Fact]
	public void TheTournamentAlarmLeadsFromABattleAndFromTheLobbyToTheTournament()
	{
		using (Host.Program.Session _session = LobbyStart.Start("matchWaiting"))
		{
			Open<ArenaMenuButtonLink>().OnClick();
			LeaveWaitingRoom(_session, 1);
			LobbyStart.Find<CampaignModeSeasonButtonLink>().OnClickModeButton();
			CampaignModeTile _tile = null;
			LobbyStart.RunUntil(() => (_tile = Object.FindObjectOfType<CampaignModeTile>()) != null);
			EngineHost.RunFrames(10);
			_tile.OnClickChapter();
			CampaignContain _contain = null;
			LobbyStart.RunUntil(() => (_contain = Object.FindObjectOfType<CampaignContain>()) != null && _contain._objectBattleButton.activeSelf);
			_contain.OnStageBattleClick();
			LobbyStart.RunUntil(() => BattleLoading() && Object.FindObjectOfType<BattleReadyExtendWindow>() != null, 30f);
			ArenaTournamentAlarm _alarm = LobbyStart.Find<ArenaTournamentAlarm>();
			LobbyStart.RunUntil(() => _alarm._objectLargeAlarmTimer.activeSelf);

			_alarm.OnClickMoveTournament();
			MessageBox _box = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();
			LobbyStart.RunUntil(() => _box.gameObject.activeInHierarchy);
			Assert.Equal("Go to the tournament?", _box._labelMent.text);
			_box.OnOk();
			LobbyStart.RunUntil(() => LoadingManager.GetLoadLevel() == (int)LevelType.LT_LOBBY && !LoadingManager.IsNotChangeLevel(), 30f);
			LeaveWaitingRoom(_session, 2);

			_alarm = LobbyStart.Find<ArenaTournamentAlarm>();
			LobbyStart.RunUntil(() => _alarm._objectLargeAlarmTimer.activeSelf);
			_alarm.OnClickMoveTournament();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<ArenaTournamentWindow>() != null && _session.Requests("arenaTournamentMatchWaitRoomEnter").Count(_r => _r.Contains("\"flag\":\"1\"")) == 3, 30f);
		}
	}

	/// <summary>The tournament's waiting room once it shows (the _count-th time), then its close, whose question's yes leaves it for the lobby.</summary>
	static void LeaveWaitingRoom(Host.Program.Session _session, int _count)
	{
		ArenaTournamentWaitingRoomWindow _room = null;
		LobbyStart.RunUntil(() => (_room = Object.FindObjectOfType<ArenaTournamentWaitingRoomWindow>()) != null && _session.Requests("arenaTournamentMatchWaitRoomEnter").Count == 2 * _count - 1, 30f);
		_room.SendMessage("OnClose");
		FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>().OnOk();
		LobbyStart.RunUntil(() => !_room.gameObject.activeSelf);
		Assert.Null(Object.FindObjectOfType<ArenaTournamentWindow>());
	}

	/// <summary>
	/// A tournament match ready (reply overlay "matchReady": the player's group match at step 2): the arena link leads to the
	/// waiting room (arenaTournamentMatchWaitRoomEnter), which names both players and whose match item opens the match's
	/// detail; its timer's end starts the match (arenaTournamentMatch), whose battle's draft and clear (arenaTournamentBattleClear)
	/// lead to the result, the win counted.
	/// </summary>
	[Fact]
	public void ATournamentMatchGoesFromTheWaitingRoomToItsBattleAndResult()
	{
		using (Host.Program.Session _session = LobbyStart.Start("matchReady"))
		{
			Open<ArenaMenuButtonLink>().OnClick();
			ArenaTournamentWaitingRoomWindow _room = null;
			LobbyStart.RunUntil(() => (_room = Object.FindObjectOfType<ArenaTournamentWaitingRoomWindow>()) != null);
			Assert.Contains("\"flag\":\"1\"", _session.Requests("arenaTournamentMatchWaitRoomEnter")[0]);
			// Each player's contain names him once his card's data is in.
			LobbyStart.RunUntil(() => new[] { _room._objectOwnerPlayerContain, _room._objectEnemyPlayerContain }.Select(_c => LobbyStart.Text(_c.GetComponent<ArenaTournamentWaitingRoomPlayerContain>()._objectPlayerName)).SequenceEqual(new[] { "local", "rival" }));
			// Each shows his leader's figure (the leader's design NPC).
			Assert.All(new[] { _room._objectOwnerPlayerContain, _room._objectEnemyPlayerContain }, _c => Assert.Contains(_c.GetComponent<ArenaTournamentWaitingRoomPlayerContain>()._objectNpc.GetComponentsInChildren<Transform>(), _t => _t.name.StartsWith("npc101_")));
			_room._objectMatchInfoItem.GetComponent<ArenaTournamentMatchInfoItem>().OnClickMatchInfo();
			ArenaTournamentMatchDetailInfoWindow _detail = LobbyStart.Find<ArenaTournamentMatchDetailInfoWindow>();
			Assert.Equal(new[] { "local", "rival" }, new[] { _detail._objectPlayerDetailInfo1, _detail._objectPlayerDetailInfo2 }.Select(_d => LobbyStart.Text(_d.GetComponent<ArenaTournamentPlayerDetailInfo>()._objectPlayerName)));

			LobbyStart.RunUntil(BattleLoading, 30f);
			Assert.Contains("\"target_owner_index\":\"2\"", _session.Requests("arenaTournamentMatch")[0]);
			Assert.Equal((int)BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT, BattlePlayManager.GetBattleModeType());
			PlayArenaDraft(_session, "arenaTournamentBattleStart");
			LobbyStart.RunUntil(() => _session.Requests("arenaTournamentBattleClear").Count > 0, 120f);
			LobbyStart.RunUntil(() => Object.FindObjectOfType<ResultWindow>() != null, 30f);
			TeamType _owner = BattlePlayManager.GetOwnerTeam();
			bool _won = BattlePlayManager.GetOwnerBattleCharList().Any(_c => _c.GetChar() != null && !_c.IsDie() && _c.GetChar()._type != (int)CharType.CT_RECOVERY);
			Assert.Equal(_won ? 1 : 0, ArenaTournamentManager.ArenaTournamentInfo.WinCount);
		}
	}

	/// <summary>
	/// A live tournament match of two other players (reply overlay "liveMatch": group 1's match at its step, the player
	/// allowed to watch): its detail shows the watch button with the watchers' count; the watch enters the waiting room as
	/// a watcher, whose timer's end sends arenaTournamentMatchObserver and loads the battle in the observer mode, with both
	/// players' names and decks; the draft and the battle run to their end, and the watcher is back at the tournament.
	/// </summary>
	[Fact]
	public void ALiveTournamentMatchIsWatchedToItsEnd()
	{
		using (Host.Program.Session _session = LobbyStart.Start("liveMatch"))
		{
			Open<ArenaMenuButtonLink>().OnClick();
			ArenaTournamentMatchInfoItem _match = null;
			LobbyStart.RunUntil(() => (_match = Object.FindObjectsOfType<ArenaTournamentMatchInfoItem>().FirstOrDefault(_i => _i._objectPlayerName1.activeSelf && _i._objectPlayerName2.activeSelf)) != null);
			_match.OnClickMatchInfo();
			ArenaTournamentObserverButton _watch = LobbyStart.Find<ArenaTournamentMatchDetailInfoWindow>()._objectObserverButton.GetComponent<ArenaTournamentObserverButton>();
			LobbyStart.RunUntil(() => _watch.gameObject.activeInHierarchy && LobbyStart.Text(_watch._objectStateText).StartsWith("Spectators"));
			Assert.Matches(@"^Spectators \d+/8$", LobbyStart.Text(_watch._objectStateText));
			Assert.Contains("\"owner_index_list\":\"2*3\"", _session.Requests("arenaTournamentMatchWaitRoomObserverCount").Single());

			_watch.SendMessage("OnClick");
			ArenaTournamentWaitingRoomWindow _room = null;
			LobbyStart.RunUntil(() => (_room = Object.FindObjectOfType<ArenaTournamentWaitingRoomWindow>()) != null);
			Assert.Contains("\"flag\":\"1\"", _session.Requests("arenaTournamentMatchWaitRoomObserverEnter")[0]);
			Assert.Equal(new[] { "rival", "champion" }, new[] { _room._objectOwnerPlayerContain, _room._objectEnemyPlayerContain }.Select(_c => LobbyStart.Text(_c.GetComponent<ArenaTournamentWaitingRoomPlayerContain>()._objectPlayerName)));
			// Each player's contain shows his last deck (the entry's), a hero an icon.
			Assert.All(new[] { _room._objectOwnerPlayerContain, _room._objectEnemyPlayerContain }, _c => Assert.Contains(_c.GetComponentsInChildren<ArenaUsableCharIcon>(), _i => !_i._objectEmpty.activeSelf));

			// The room's timer ends: the watch's match loads the battle as its observer, both players named on their sides.
			LobbyStart.RunUntil(BattleLoading, 30f);
			Assert.Contains("\"owner_index_list\":\"2*3\"", _session.Requests("arenaTournamentMatchObserver")[0]);
			Assert.Equal((int)BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_OBSERVER, BattlePlayManager.GetBattleModeType());
			// The draft's six steps end, each side's placements read at its step's end.
			LobbyStart.RunUntil(() => ArenaBattleManager.instance != null && ArenaBattleManager.instance.GetState() >= ArenaRoomState.ARS_START && _session.Requests("arenaMatchAllUserDeckData").Count == 6, 60f);
			LobbyStart.UntilAnswered();
			EngineHost.RunFrames(10);
			GameWidgetMain _widget = LobbyStart.Find<GameWidgetMain>();
			Assert.Equal(new[] { "rival", "champion" }, new[] { _widget._labelBlueID.text, _widget._labelRedID.text });
			// Each side's placed heroes are its player's deck, as the match named it.
			foreach (ArenaObserverUserInfo _player in new[] { ArenaObserverManager.BlueUserInfo, ArenaObserverManager.RedUserInfo })
			{
				Assert.Equal(_player.GetUsableCharList().Select(_c => _c._code), BattlePlayManager.GetPlayData(_player.TeamType).GetBattleCharDataList().Where(_c => _c.GetChar() != null).Select(_c => _c.GetChar()._code));
			}

			// The battle's end: the result names its winner, and its OK takes the watcher back to the tournament.
			LobbyStart.RunUntil(() => Object.FindObjectOfType<ResultWindow>() != null && Object.FindObjectOfType<ResultWindow>()._objectBigOk.activeSelf, 120f);
			string _winner = BattlePlayManager.GetWinTeam() == ResultType.RESULT_BLUE_WIN ? "rival" : "champion";
			Assert.Equal(_winner + " won!", LobbyStart.Find<ResultBottomObejct>()._labelBottomTitle.text);
			LobbyStart.Find<ResultWindow>().OnClickOk();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<ArenaTournamentWindow>() != null, 60f);
		}
	}

	/// <summary>
	/// The duel window's opening: the week result shows the week's tier and title, then a tap a reward (its card's line) until
	/// it closes; the history lists the battles (selectDuelBattleHistory), the defences' tab the attacker, the attacks' tab
	/// the defender, each with its result; the attacks' week record is reset by its yes (userDuelWeekWinLoseReset); the refresh
	/// asks them again and lists them once, on the attacks' tab that the player picked; the attack's review (battle 11) shows
	/// both decks and its replay loads that battle.
	/// </summary>
	[Fact]
	public void TheDuelShowsItsWeekResultAndItsBattleHistory()
	{
		using (Host.Program.Session _session = LobbyStart.Start())
		{
			Open<DuelManuButtonLink>().OnClick();
			DuelWeekResultWindow _week = null;
			LobbyStart.RunUntil(() => (_week = Object.FindObjectOfType<DuelWeekResultWindow>()) != null && _week._objectWeekResultEffect.activeSelf);
			DuelWeekResultEffect _effect = _week._objectWeekResultEffect.GetComponent<DuelWeekResultEffect>();
			Assert.Equal("This week's duel result", LobbyStart.Text(_effect._objectTitle));
			Assert.Equal("Bronze", _effect._weekTiername.text);
			LobbyStart.RunUntil(() =>
			{
				_week.OnClick();
				return !_week.gameObject.activeSelf;
			}, 30f);
			Assert.Equal("Duel weekly reward", LobbyStart.Text(_week._objectWeekCardResultTitle));
			Reads(_week._objectCardParent);

			DuelModeWindow _window = LobbyStart.Find<DuelModeWindow>();
			BattleLogTabWindow _tabs = _window._objectDuelHistoryTabWindow.GetComponent<BattleLogTabWindow>();
			DuelHistoryGridItem[] _rows = null;
			LobbyStart.RunUntil(() => (_rows = _window._objectDuelHistory.GetComponentsInChildren<DuelHistoryGridItem>()).Length == 1);
			Assert.Equal(new[] { "champion", "Defeat", "Rating-15" }, new[] { _rows[0]._labelUserName.text, _rows[0]._labelBattleResult.text, _rows[0]._labelIncreaceValue.text });
			_tabs._objectButtonList[1].SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => (_rows = _window._objectDuelHistory.GetComponentsInChildren<DuelHistoryGridItem>()).Length == 1 && _rows[0]._labelUserName.text == "rival");
			Assert.Equal("Victory", _rows[0]._labelBattleResult.text);
			// The attacks' week record (one win) is reset by the yes of its box.
			WeekOddsWidget _odds = _window._objectDuelHistory.GetComponentInChildren<WeekOddsWidget>();
			Assert.Equal(new[] { "1 wins 0 losses", "100" }, new[] { _odds._labelWinAndLose.text, _odds._labelRate.text });
			_odds.OnClickReset();
			MessageBox _box = LobbyStart.Find<MessageBox>();
			Assert.Equal("Reset this week's wins and losses?", _box._labelMent.text);
			_box.OnOk();
			LobbyStart.RunUntil(() => _odds._labelRate.text == "-");
			Assert.Contains("\"type\":\"1\"", _session.Requests("userDuelWeekWinLoseReset").Single());
			Assert.Equal("0 wins 0 losses", _odds._labelWinAndLose.text);
			Assert.Equal(0, DuelModeManager.GetDuelWeekAttackWinCount());

			// The refresh's reply applied (its week record, the reset's zero gone), the history keeps the attacks' tab.
			_window.OnClickRefresh();
			LobbyStart.RunUntil(() => _session.Requests("selectDuelBattleHistory").Count == 2 && DuelModeManager.GetDuelWeekAttackWinCount() != 0);
			Assert.Contains("\"last_index\":\"12\"", _session.Requests("selectDuelBattleHistory")[1]);
			LobbyStart.RunUntil(() => (_rows = _window._objectDuelHistory.GetComponentsInChildren<DuelHistoryGridItem>()).Length == 1);
			Assert.Equal("rival", _rows[0]._labelUserName.text);
			// The attack's review: its own battle's decks (the player's against the rival's), then its replay.
			_rows[0].OnClickReview();
			DuelBattleHistoryDeckWindow _deck = null;
			LobbyStart.RunUntil(() => (_deck = Object.FindObjectOfType<DuelBattleHistoryDeckWindow>()) != null);
			Assert.Contains("\"battle_index\":\"11\"", _session.Requests("selectBattleHistory").Single());
			Assert.Equal(new[] { "local", "rival" }, new[] { _deck._labelBlueName.text, _deck._labelRedName.text });
			Assert.Equal(2, _deck._objectBludeDeck.GetComponentsInChildren<IconSequence>().Count(_icon => _icon._objectSequenceLabel.activeSelf));
			Assert.Equal(2, _deck._objectRedDeck.GetComponentsInChildren<IconSequence>().Count(_icon => _icon._objectSequenceLabel.activeSelf));
			_deck.OnClickHitoryReplay();
			LobbyStart.RunUntil(() => LoadingManager.GetLoadLevel() == (int)LevelType.LT_BATTLE_VIEW && BattlePlayManager.GetBattleModeType() == (int)BattleModeType.BATTLE_MODE_DUEL_HISTORY, 30f);
		}
	}

	/// <summary>
	/// The duel history's review of the defence lost to "champion" (battle 12) asks for its decks (selectBattleHistory) and opens
	/// the history deck window: both players, the loss and its rating change, both decks; its replay plays the recorded battle
	/// to the history's end banner, whose battle log's "how to get stronger" opens the battle guide.
	/// </summary>
	[Fact]
	public void TheDuelHistorysReviewShowsBothDecksAndReplaysTheBattle()
	{
		using (Host.Program.Session _session = LobbyStart.Start())
		{
			Open<DuelManuButtonLink>().OnClick();
			DuelWeekResultWindow _week = null;
			LobbyStart.RunUntil(() => (_week = Object.FindObjectOfType<DuelWeekResultWindow>()) != null && _week._objectWeekResultEffect.activeSelf);
			LobbyStart.RunUntil(() =>
			{
				_week.OnClick();
				return !_week.gameObject.activeSelf;
			}, 30f);
			DuelModeWindow _window = LobbyStart.Find<DuelModeWindow>();
			DuelHistoryGridItem _row = null;
			LobbyStart.RunUntil(() => (_row = _window._objectDuelHistory.GetComponentInChildren<DuelHistoryGridItem>()) != null);
			_row.OnClickReview();
			DuelBattleHistoryDeckWindow _deck = null;
			LobbyStart.RunUntil(() => (_deck = Object.FindObjectOfType<DuelBattleHistoryDeckWindow>()) != null);
			Assert.Contains("\"battle_index\":\"12\"", _session.Requests("selectBattleHistory").Single());
			Assert.Equal(new[] { "champion", "1300", "local", "1200" }, new[] { _deck._labelBlueName, _deck._labeBlueRating, _deck._labelRedName, _deck._labeRedRating }.Select(_label => _label.text));
			Assert.Equal(new[] { "Defeat", "Rating-15" }, new[] { _deck._labelBattleResult.text, _deck._labelIncreaceValue.text });
			Assert.Equal("bg_lose", _deck._spriteBattleResult.spriteName);
			Assert.Equal(2, _deck._objectBludeDeck.GetComponentsInChildren<IconSequence>().Count(_icon => _icon._objectSequenceLabel.activeSelf));
			Assert.Equal(2, _deck._objectRedDeck.GetComponentsInChildren<IconSequence>().Count(_icon => _icon._objectSequenceLabel.activeSelf));
			// Each deck's icons show their turns.
			Assert.Equal(new[] { "1", "2", "1", "2" }, new[] { _deck._objectBludeDeck, _deck._objectRedDeck }.SelectMany(_side => _side.GetComponentsInChildren<IconSequence>().Where(_icon => _icon._objectSequenceLabel.activeSelf)).Select(_icon => LobbyStart.Text(_icon._objectSequenceLabel)));

			_deck.OnClickHitoryReplay();
			LobbyStart.RunUntil(() => LoadingManager.GetLoadLevel() == (int)LevelType.LT_BATTLE_VIEW && BattlePlayManager.GetBattleModeType() == (int)BattleModeType.BATTLE_MODE_DUEL_HISTORY, 30f);
			EngineHost.frameStep = 0.2f;
			HistoryBattleEnd _end = null;
			LobbyStart.RunUntil(() => (_end = Object.FindObjectOfType<HistoryBattleEnd>()) != null, 120f);
			// Each side's rank and tier icon.
			Assert.Equal(new[] { "3", "2" }, new[] { _end._objectBlueRank, _end._objectRedRank }.Select(LobbyStart.Text));
			Assert.Equal(new[] { "tier_silver", "tier_bronze" }, new[] { _end._objectBlueTierIcon, _end._objectRedTierIcon }.Select(_icon => _icon.GetComponent<UISprite>().spriteName));
			// Its battle log's "how to get stronger" opens the battle guide on its first tab, its first topic selected.
			_end.OnclickBattleLogView();
			LobbyStart.Find<BattleLogMainContain>().OnClickHowToStronger();
			GuideWindow _guide = LobbyStart.Find<GuideWindow>();
			LobbyStart.RunUntil(() => _guide._labelTitle.text == "Campaign");
			Assert.Equal(new[] { "Campaign", "Duels" }, _guide._objectGrid.GetComponentsInChildren<GuideListGridItem>().Select(_row => _row._labelTitle.text));
		}
	}

	/// <summary>
	/// A cheer reward due (reply overlay "cheerReward"): the arena window's opening asks for it (arenaTournamentCheerReward, the
	/// week's type 2), pays its gold and jewels and shows them, an icon each, with the season's champion; its close lets the
	/// opening go on to the week's reward (arenaReward).
	/// </summary>
	[Fact]
	public void TheArenaWindowPaysTheCheerRewardBeforeTheWeeksReward()
	{
		using (Host.Program.Session _session = LobbyStart.Start("cheerReward"))
		{
			int _gold = UserDataManager.UserData.GetGold();
			Open<ArenaMenuButtonLink>().OnClick();
			ArenaTournamentCheerGetReward _reward = null;
			LobbyStart.RunUntil(() => (_reward = Object.FindObjectOfType<ArenaTournamentCheerGetReward>()) != null);
			Assert.Contains("\"cheer_reward_type\":\"2\"", _session.Requests("arenaTournamentCheerReward").Single());
			Assert.Equal(2, _reward._transformRewardIconParent.GetComponentsInChildren<CurrencyIcon>().Length);
			Assert.True(UserDataManager.UserData.GetGold() > _gold);
			LobbyStart.RunUntil(() => _reward._objectChampionName.activeSelf && LobbyStart.Text(_reward._objectChampionName) == "rival");
			Assert.Empty(_session.Requests("arenaReward"));
			// The champion's tap opens his card, which names him.
			_reward.OnClickChampionUserInfo();
			PlayerUserInfoContain _card = null;
			LobbyStart.RunUntil(() => (_card = Object.FindObjectOfType<PlayerUserInfoContain>()) != null && _card._labelUserName.text == "rival");
			CloseByItsOwnTap(LobbyStart.Find<PlayerInfoCardWindow>().gameObject);
			// Its close shows a card a reward; each card's close shows the next, the last lets the opening go on.
			_reward.OnClickClose();
			LobbyStart.RunUntil(() =>
			{
				ViewerCardWindow _card = Object.FindObjectOfType<ViewerCardWindow>();
				_card?.OnClose();
				return _session.Requests("arenaReward").Count == 1;
			});
		}
	}
}
