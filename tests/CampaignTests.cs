using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// A campaign stage from the lobby's campaign button: the chapter's and the stage's taps, the ready screen's deck (a saved
/// deck, the characters placed by hand, the auto deck) and start, the battle in scene 7, the result (its title the win by its
/// stars, or the loss) and back; the movement refill; season 2, opened by clearing stage 2 (which levels the player up);
/// the talk before season 2's story stage; a repeat battle; a background battle.
/// </summary>
public class CampaignTests
{
	/// <summary>The lobby's campaign button (its season open), the chapter's tile on the map, its stage's battle button; returns the stage window.</summary>
	static CampaignContain OpenStage()
	{
		OpenCampaign();
		return PlayChapterStage();
	}

	/// <summary>The lobby's campaign button (its season open); the window's season change button once it shows.</summary>
	static CampaignModeSeasonChangeButtonLink OpenCampaign()
	{
		CampaignModeSeasonButtonLink _button = LobbyStart.Find<CampaignModeSeasonButtonLink>();
		Assert.True(_button._colliderButton.enabled);
		_button.OnClickModeButton();
		CampaignModeSeasonChangeButtonLink _change = null;
		LobbyStart.RunUntil(() => (_change = Object.FindObjectOfType<CampaignModeSeasonChangeButtonLink>()) != null);
		return _change;
	}

	/// <summary>The open campaign window's chapter tile, then the battle button of the stage it selects; returns the stage window.</summary>
	static CampaignContain PlayChapterStage()
	{
		// The current chapter's tile (its focus shows; where the season is all cleared, its one chapter's), as the player taps it.
		CampaignModeTile _tile = null;
		LobbyStart.RunUntil(() => (_tile = Object.FindObjectOfType<CampaignModeTile>()) != null);
		EngineHost.RunFrames(10);
		_tile = Object.FindObjectsOfType<CampaignModeTile>().FirstOrDefault(_t => _t._objectFocurs.activeSelf) ?? _tile;
		_tile.OnClickChapter();
		CampaignContain _contain = null;
		LobbyStart.RunUntil(() => (_contain = Object.FindObjectOfType<CampaignContain>()) != null && _contain._objectBattleButton.activeSelf);
		_contain.OnStageBattleClick();
		return _contain;
	}

	/// <summary>Scene 7's ready window once its buttons show.</summary>
	static BattleReadyExtendWindow ReadyScreen()
	{
		BattleReadyExtendWindow _ready = null;
		LobbyStart.RunUntil(() => (_ready = Object.FindObjectOfType<BattleReadyExtendWindow>()) != null && _ready._objectMainButtons.activeInHierarchy, 30f);
		return _ready;
	}

	/// <summary>From the lobby to the ready screen of the chapter's stage, its auto deck (through the tip's OK) placed.</summary>
	static BattleReadyExtendWindow ReadyWithAutoDeck()
	{
		OpenStage();
		BattleReadyExtendWindow _ready = LobbyStart.AutoDeckOnReadyScreen();
		// Five cost-5 characters within the level's cost 25.
		Assert.Equal(5, BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true));
		return _ready;
	}

	/// <summary>The ready screen's character list (returned), and each chosen character on the player's grid cell of its place.</summary>
	static BattleReadyExtendCharInven PlaceByHand(BattleReadyExtendWindow _ready, params uint[] _chosen)
	{
		BattleReadyExtendCharInven _list = LobbyStart.CharList(_ready);
		for (int i = 0; i < _chosen.Length; i++)
		{
			LobbyStart.PlaceOnCell(_list, _chosen[i], i);
		}
		return _list;
	}

	/// <summary>A stage from a saved deck (the ready screen's saved-deck list, its first row) to its result, titled by its stars, and back.</summary>
	[Fact]
	public void CampaignStagePlaysFromASavedDeckToItsResultAndBackToTheLobby()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			CampaignContain _contain = OpenStage();
			// The stage window's header: the chapter, its name, the stars of its cleared stages (of three a stage), the stage to play.
			Assert.Equal("Season 1 Chapter 1", LobbyStart.Text(_contain._objectChapterLabel));
			Assert.Equal("The Frontier", LobbyStart.Text(_contain._objectChapterNameLabel));
			Assert.Equal("6/6", LobbyStart.Text(_contain._objectStarCountLabel));
			Assert.Equal("Normal 1-2", LobbyStart.Text(_contain._objectBattleButton));
			// The loading screen before the battle shows a tip for the stage.
			EnterLoadingBattleView _loading = null;
			LobbyStart.RunUntil(() => (_loading = Object.FindObjectOfType<EnterLoadingBattleView>()) != null);
			Assert.Equal("Tip: a stage cleared with three stars gives bonus EXP.", _loading._labelTipMent.text);
			BattleReadyExtendWindow _ready = ReadyScreen();
			// A saved deck loads once the window's first second (real time, from its start a few frames on) has passed.
			System.DateTime _opened = System.DateTime.Now;
			LobbyStart.RunUntil(() => (System.DateTime.Now - _opened).TotalSeconds > _ready._customDeckChangeLimitSeconds + 0.5f);
			_ready.OnMainButtonsByCustomBatchClick();
			BattleReadyExtendCustomBatchList _list = null;
			LobbyStart.RunUntil(() => (_list = Object.FindObjectOfType<BattleReadyExtendCustomBatchList>()) != null && _list.GetComponentsInChildren<BatchIcon>().Length > 0);
			// The first row's tap (its icon reports its place in the list).
			LobbyStart.TapIcon(_list, 0);
			Assert.Equal(4, BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true));
			EngineHost.frameStep = 0.2f;
			_ready.OnMainButtonsByStartClick();
			// The stars' counters read the stage's limits, the deaths' and the turns'; the skill banner names the first skill used.
			GameWidgetMainStar _starCounters = null;
			LobbyStart.RunUntil(() => (_starCounters = Object.FindObjectOfType<GameWidgetMainStar>()) != null && BattlePlayManager.GetBattlePlayStateType() == BattlePlayStateType.BPST_BATTLE_PLAY, 30f);
			Assert.Equal("3", _starCounters._labelCountForward[1].text);
			Assert.Equal("20", _starCounters._labelCountForward[2].text);
			GameWidgetSkillHelp _banner = Object.FindObjectOfType<GameWidgetSkill>()._objectSkillUse.GetComponent<GameWidgetSkillHelp>();
			LobbyStart.RunUntil(() => _banner._labelTitle.text != string.Empty, 60f);
			Assert.Equal("Goblin Chief Strike", _banner._labelTitle.text);
			LobbyStart.RunUntil(() => _session.Requests("userCampaignStageClear").Count > 0, 60f);
			LobbyStart.RunUntil(() => Object.FindObjectOfType<ResultWindow>() != null, 30f);
			EngineHost.RunFrames(30);
			int _stars = BattlePlayManager.GetResultStar();
			// The result's title names the win by the stars it earned, and lights them.
			ResultTitle _title = LobbyStart.Find<ResultTitle>();
			Assert.Equal(new[] { "Victory", "Great Victory", "Perfect Victory" }[_stars - 1], LobbyStart.Text(_title._objectWin));
			Assert.Equal(_stars, _title._objectStar.Count(_star => _star.activeSelf));
			LobbyStart.Find<ResultWindow>().OnClickOk();
			// The loading screen back to the lobby shows a hero (its name) and a story line.
			EnterLoadingDefault _lobbyLoading = null;
			LobbyStart.RunUntil(() => (_lobbyLoading = Object.FindObjectOfType<EnterLoadingDefault>()) != null, 30f);
			Assert.Equal(CharInfoData.GetCharBasicByCode(1011)._name, _lobbyLoading._labelName.text);
			Assert.Equal("The frontier needs every blade it can find.", _lobbyLoading._labelScrpiteText.text);
			LobbyStart.RunUntil(() => SceneManager.GetActiveScene().buildIndex == (int)LevelType.LT_LOBBY && !LoadingManager.IsNotChangeLevel(), 30f);

			Assert.Contains("\"list_count\":\"4\"", _session.Requests("userCampaignStageStart")[0]);
			Assert.Contains("\"battle_result\":\"1\"", _session.Requests("userCampaignStageClear")[0]);
			// The chapter's tap selects its last open stage (2).
			Assert.Equal(2, UserCampaignManager.GetLastPlayStageNumber(0));
			// The stars the battle earned, as sent.
			Assert.InRange(_stars, 1, 3);
			Assert.Contains("\"campaign_stars\":\"" + _stars + "\"", _session.Requests("userCampaignStageClear")[0]);

			// The win counts the going missions of any stage's clear up: the day's daily mission (the new day's entry, inserted
			// at the lobby's entry at 1 of 2) and the achievement (0 of 1), both done now; the mission window claims their rewards.
			Assert.Contains("{\"code\":\"1087\",\"value\":\"1\"}", _session.Requests("missionInvenInsert").Single());
			Assert.Contains(_session.Requests("missionInvenUpdate"), _request => _request.Contains("\"code\":\"1087\",\"value\":\"2\""));
			Assert.Contains(_session.Requests("missionInvenUpdate"), _request => _request.Contains("\"code\":\"2087\",\"value\":\"1\""));
			// The lobby's event banner shows a mission the win cleared, by its name and count.
			EventAlarm _alarm = LobbyStart.Find<EventAlarm>();
			LobbyStart.RunUntil(() => _alarm._labelText.text != string.Empty, 30f);
			Assert.Equal("Mission complete!", _alarm._labelTitle.text);
			Assert.Equal("Campaign battles 2/2", _alarm._labelText.text);
			int _gold = UserDataManager.UserData.GetGold();
			int _jewels = UserDataManager.UserData.GetJewelry();
			MissionWindow _missions = ShopTests.OpenMissionsOn(MissionTerm.MISSION_TERM_DAILY);
			Assert.Equal(MissionInvenState.MIS_CLEAR, MissionManager.GetMissionBasicByCode(1087).GetMissionInvenState());
			ShopTests.MissionRow(1087).OnBtnReward();
			// Its 300 gold, and the daily mileage's 1000, which the daily tab claims as it finds the mileage full.
			LobbyStart.RunUntil(() => UserDataManager.UserData.GetGold() == _gold + 300 + 1000);
			Assert.Contains("\"inven_index\":\"87\"", _session.Requests("missionReward").Single());
			_missions.GetComponentsInChildren<TabButton>().Single(_tab => _tab._uniqueIndex == (int)MissionTerm.MISSION_TERM_ACHIEVEVEMNT).SendMessage("OnPress", true);
			ShopTests.MissionRow(2087).OnBtnReward();
			LobbyStart.RunUntil(() => UserDataManager.UserData.GetJewelry() == _jewels + 30);
			Assert.Contains("\"inven_index\":\"88\"", _session.Requests("missionReward")[1]);
			Assert.Equal(MissionInvenState.MIS_GOTREWARD, MissionManager.GetMissionBasicByCode(2087).GetMissionInvenState());
		}
	}

	/// <summary>One character placed by hand against the stage's three loses it: the clear sends the loss, the result's title reads "Defeat", and nothing is paid.</summary>
	[Fact]
	public void OneCharacterLosesTheStage_WhoseResultReadsDefeat()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _gold = UserDataManager.UserData.GetGold();
			uint _exp = UserDataManager.UserData.GetExp();
			OpenStage();
			BattleReadyExtendWindow _ready = ReadyScreen();
			PlaceByHand(_ready, 3);
			EngineHost.frameStep = 0.2f;
			_ready.OnMainButtonsByStartClick();
			ResultTitle _title = null;
			LobbyStart.RunUntil(() => (_title = Object.FindObjectOfType<ResultTitle>()) != null, 60f);

			Assert.Contains("\"battle_result\":\"2\"", _session.Requests("userCampaignStageClear")[0]);
			Assert.False(_title._objectWin.activeSelf);
			Assert.Equal("Defeat", LobbyStart.Text(_title._objectLose));
			// The result's reward row reads that none came.
			Assert.Equal("No rewards this time.", LobbyStart.Text(LobbyStart.Find<ResultReward>()._objectEmptyMent));
			Assert.Equal(_gold, UserDataManager.UserData.GetGold());
			Assert.Equal(_exp, UserDataManager.UserData.GetExp());
		}
	}

	/// <summary>
	/// With less movement than the stage costs, the lobby's bar counts down to its next point, the start offers the movement
	/// refill and sends nothing; the refill's OK
	/// buys the movement goods, which the start then takes. In the battle, the pause button's window stops the battle's
	/// clock and its unpause lets it go on; it names the enemy deck and shows a tapped slot's card; its home button asks to leave, whose no closes the box
	/// while paused and whose yes goes to the lobby, with no clear.
	/// </summary>
	[Fact]
	public void TooLittleMovementIsRefilledAndTheStageStarts_WhoseBattleIsPausedAndLeftForTheLobby()
	{
		using (Program.Session _session = LobbyStart.Start("lowMovement"))
		{
			// The lobby's top bar: the movement, below its cap, counts down to its next point.
			MyInfoCurrency _bar = null;
			LobbyStart.RunUntil(() => (_bar = LobbyStart.Find<MainInfo>().GetComponentsInChildren<MyInfoCurrency>().FirstOrDefault(_c => _c.gameObject.activeInHierarchy && _c._labelRemainSeconds.gameObject.activeSelf)) != null);
			Assert.Matches(@"^Next in \d\d:\d\d$", _bar._labelRemainSeconds.text);
			int _movement = UserDataManager.UserData.GetMovement();
			BattleReadyExtendWindow _ready = ReadyWithAutoDeck();
			_ready.OnMainButtonsByStartClick();
			EngineHost.RunFrames(5);
			GameObject _box = GameObject.Find("CurrencyUseMessageBox");
			Assert.True(_box.activeSelf);
			Assert.Empty(_session.Requests("userCampaignStageStart"));

			_box.GetComponent<CurrencyUseMessageBox>().OnOk();
			LobbyStart.RunUntil(() => _session.Requests("shopBuy").Count == 1);
			GoodsDataBasic _goods = ShopGoodsData.GetMovementGoodsDataBasic();
			Assert.Contains("\"goods_index\":\"" + _goods._index + "\"", _session.Requests("shopBuy")[0]);
			LobbyStart.RunUntil(() => UserDataManager.UserData.GetMovement() == _movement + _goods._itemCount);
			_ready.OnMainButtonsByStartClick();
			LobbyStart.RunUntil(() => _session.Requests("userCampaignStageStart").Count == 1);

			// The pause once the battle plays: its clock stands (no character's health moves) until the unpause.
			LobbyStart.RunUntil(() => BattlePlayManager.GetBattlePlayStateType() == BattlePlayStateType.BPST_BATTLE_PLAY, 30f);
			GameWidgetMain _widget = LobbyStart.Find<GameWidgetMain>();
			float _speed = Time.timeScale;
			_widget.OnPauseButtonClick();
			GamePause _pause = LobbyStart.Find<GamePause>();
			float _health = TeamsHealth();
			// It names the enemy deck by its season, level, chapter and stage; its first to act shows the first turn's mark.
			GamePauseDeckInfo _enemy = System.Array.Find(Object.FindObjectsOfType<GamePauseDeckInfo>(), _deck => _deck._battleTeamType == TeamType.TEAM_RED);
			Assert.Equal("Season 1 Campaign-Normal-The Frontier 1-2", LobbyStart.Text(_enemy._objectNameLabel));
			GameObject _first = System.Array.Find(_enemy.GetComponentsInChildren<BattlePauseDeckSlot>(), _slot => _slot._objectSequenceLabel.activeSelf && LobbyStart.Text(_slot._objectSequenceLabel) == "1")._objectSequenceLabel;
			Assert.Equal("icon_turn1", _first.GetComponent<UISprite>().spriteName);
			// Its heroes' icons show their pictures, turned to face the player's.
			IconChar _picture = _enemy.GetComponentsInChildren<IconChar>().First(_icon => _icon._objectChar.activeSelf);
			Assert.StartsWith("icon_", _picture._objectChar.GetComponent<UISprite>().spriteName);
			Assert.True(_picture._objectChar.transform.localRotation == Quaternion.Euler(0f, 180f, 0f));
			// A tap on the player's slot of a placed hero shows that hero's card, named.
			GamePauseDeckInfo _own = System.Array.Find(Object.FindObjectsOfType<GamePauseDeckInfo>(), _deck => _deck._battleTeamType == TeamType.TEAM_BLUE);
			int _placed = BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList().FindIndex(_char => _char.GetChar() != null);
			_own.GetComponentsInChildren<BattlePauseDeckSlot>()[_placed].OnClickSlot();
			Assert.Equal(BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList()[_placed].GetChar()._fullName, _own._objectCharSimpleWindow.GetComponentInChildren<CharDisplay>()._labelName.text);
			// Its type, and its skill's turns and target, read as words.
			Assert.Equal("Attack", _own._objectCharSimpleWindow.GetComponentInChildren<CharDisplay>()._labelTypeName.text);
			CharSimpleSkillInfo _skill = _own._objectCharSimpleWindow.GetComponentInChildren<CharSimpleSkillInfo>();
			Assert.Equal("4 turns Front", _skill._labelSkillCool.text + " " + _skill._labelSkillTarget.text);
			// Home's question: its no closes the box, the battle still paused.
			_pause.OnHomeButtonClick();
			MessageBox _question = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();
			Assert.Equal("Leave the battle? The stamina used will not be returned.", _question._labelMent.text);
			_question.OnX();
			EngineHost.RunFrames(100);
			Assert.False(_question.gameObject.activeSelf);
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(_health, TeamsHealth());
			_pause.GetComponent<ModalWindow>().OnClose();
			Assert.Equal(_speed, Time.timeScale);
			LobbyStart.RunUntil(() => TeamsHealth() != _health, 30f);

			_widget.OnPauseButtonClick();
			_pause.OnHomeButtonClick();
			Assert.True(_question.gameObject.activeSelf);
			_question.OnOk();
			LobbyStart.RunUntil(() => SceneManager.GetActiveScene().buildIndex == (int)LevelType.LT_LOBBY && !LoadingManager.IsNotChangeLevel(), 30f);
			Assert.Empty(_session.Requests("userCampaignStageClear"));
			Assert.Equal(1f, Time.timeScale);
		}
	}

	/// <summary>The health of both teams' characters.</summary>
	static float TeamsHealth()
	{
		return BattlePlayManager.GetTeamBattleCharList(TeamType.TEAM_BLUE).Concat(BattlePlayManager.GetTeamBattleCharList(TeamType.TEAM_RED)).Sum(_char => _char.GetCurrentHealth());
	}

	/// <summary>
	/// A player at season 1's stage 2, season 2 locked with its caution naming that stage: two chosen characters from the
	/// ready screen's list, each put on a cell of the player's grid; the stage plays, and its clear raises the player's
	/// level, which the result shows in the level-up window (its rows named); the result shows the two characters' exp
	/// and the reward's title the season; back in the lobby, the season change opens season 2.
	/// </summary>
	[Fact]
	public void TwoCharactersPlacedByHandClearStage2_WhichLevelsThePlayerUpAndOpensSeason2()
	{
		using (Program.Session _session = LobbyStart.Start("campaignStage2"))
		{
			CampaignModeSeasonChangeButtonLink _change = OpenCampaign();
			Assert.False(_change._colliderButton.enabled);
			Assert.Contains("1-2", _change._objectCoution.GetComponent<UILabel>().text);
			PlayChapterStage();
			BattleReadyExtendWindow _ready = ReadyScreen();
			Assert.Equal(0, BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true));
			// Characters 5 and 2 (two codes: a code goes in a deck once) on the grid's first two cells; the list's icons show their costs.
			IconCost[] _costs = PlaceByHand(_ready, 5, 2).GetComponentsInChildren<IconCost>();
			Assert.Equal("5", LobbyStart.Text(_costs[0]._objectCost));
			Assert.Equal(2, BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true));
			EngineHost.frameStep = 0.2f;
			_ready.OnMainButtonsByStartClick();
			LevelUpWindow _levelUp = null;
			LobbyStart.RunUntil(() => (_levelUp = Object.FindObjectOfType<LevelUpWindow>()) != null && _levelUp._objectLevelMain.activeSelf, 60f);
			Assert.Equal(2, UserDataManager.UserData.GetLevel());
			Assert.Equal("2", _levelUp._labelCurrntLevel.text);
			LobbyStart.RunUntil(() => _levelUp._objectList[2].activeSelf);
			Assert.Equal(new[] { "Max cost", "Max movement", "Bonus movement" }, _levelUp._objectList.Select(_row => _row.GetComponent<LevleUpObjectItem>()._labelName.text));
			LobbyStart.RunUntil(() => Object.FindObjectsOfType<ResultCharIcon>().Length == 2, 30f);
			EngineHost.RunFrames(30);

			string _start = _session.Requests("userCampaignStageStart")[0];
			Assert.Contains("\"campaign_number\":\"2\"", _start);
			Assert.Contains("\"list_count\":\"2\"", _start);
			Assert.Contains("\"index\":\"5\",\"position\":\"0\"", _start);
			Assert.Contains("\"index\":\"2\",\"position\":\"1\"", _start);
			Assert.Contains("\"battle_result\":\"1\"", _session.Requests("userCampaignStageClear")[0]);
			Assert.All(Object.FindObjectsOfType<ResultCharIcon>(), _icon => Assert.True(_icon._labelDefaultAddExp.gameObject.activeSelf));
			// The bonus exp mark of the hero below the maximum level opens the tooltip, a row a bonus: the two stars', and the
			// share of the max-level hero's exp.
			Object.FindObjectsOfType<ResultCharIcon>().Single(_icon => _icon._objectBonusImage.activeSelf).OnClickBonusExpButton();
			BonusExpToolTipItem[] _bonus = LobbyStart.Find<BonusExpToolTip>().GetComponentsInChildren<BonusExpToolTipItem>();
			Assert.Equal(new[] { "Star bonus|2 stars: +20% EXP|+4 EXP", "Max level bonus|100% of the max-level heroes' EXP goes to the others|+10 EXP" },
				_bonus.Select(_row => string.Join("|", new[] { _row._objectBonusName, _row._objectBonusContents, _row._objectExp }.Select(LobbyStart.Text))));
			Assert.Equal("Max-level heroes: 1", LobbyStart.Text(_bonus[1]._objectMaxLevelCount));
			LobbyStart.Find<BonusExpToolTip>().OnClose();
			// The reward's title names the season, its difficulty and its stage.
			Assert.Equal("Season 1 Campaign Normal 1-2 Reward", LobbyStart.Find<ResultReward>()._lableRewardTitle.text);
			LobbyStart.Find<ResultWindow>().OnClickOk();
			LobbyStart.RunUntil(() => SceneManager.GetActiveScene().buildIndex == (int)LevelType.LT_LOBBY && !LoadingManager.IsNotChangeLevel(), 30f);

			_change = OpenCampaign();
			Assert.True(_change._colliderButton.enabled);
			_change.OnClickModeButton();
			LobbyStart.RunUntil(() => UserCampaignManager.GetLastSelectModeSeason() == 1);
		}
	}

	/// <summary>
	/// The lobby's campaign button names its season by its title; the campaign window's season change leads to season 2 (open
	/// after season 1's stage 2), whose stage 1 plays and opens its chapter 2, and does season 2's main quest.
	/// </summary>
	[Fact]
	public void TheSeasonChangeLeadsToSeason2WhoseStagePlays()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			Assert.Equal("The Border War", LobbyStart.Text(LobbyStart.Find<CampaignModeSeasonButtonLink>()._objectSeasonTitleText).Trim());
			CampaignModeSeasonChangeButtonLink _change = OpenCampaign();
			// The map names the season and counts its chapters' difficulties cleared with every star.
			CampaignLobbyMapSeasonInfoText _seasonInfo = null;
			LobbyStart.RunUntil(() => (_seasonInfo = Object.FindObjectOfType<CampaignLobbyMapSeasonInfoText>()) != null);
			Assert.Equal("Season 1  The Border War|★ 1/2", _seasonInfo._labelTitle.text + "|" + _seasonInfo._labelStar.text);
			// Season 1's stage window opens from its chapter and closes by its own close; its guide speaks the stage's line.
			LobbyStart.Find<CampaignModeTile>().OnClickChapter();
			CampaignTabWindow _tabs = null;
			LobbyStart.RunUntil(() => (_tabs = Object.FindObjectOfType<CampaignTabWindow>()) != null);
			CampaignSpeechBalloon _balloon = LobbyStart.Find<CampaignSpeechBalloon>();
			Assert.Equal("Guide: Their chief waits beyond the ridge.", _balloon._curLabelNpcName.text + ": " + _balloon._contentLabel.text);
			// Its stage's (2) first-win box, marked cleared, and its chance box: each icon's tap shows that box's card.
			CampaignContain _contain = LobbyStart.Find<CampaignContain>();
			Assert.True(_contain._objectClear.activeInHierarchy);
			GameObject _viewer = FindObjectManager.instance.GetObject("ViewerCardWindow");
			foreach ((uint _icon, string _box) in new[] { (2u, "Hero Box"), (0u, "Treasure Box") })
			{
				LobbyStart.TapIcon(_contain, _icon);
				Assert.True(_viewer.activeInHierarchy);
				Assert.Contains(_box, _viewer.GetComponentInChildren<RandomBoxViewer>()._labelTitle.text);
				_viewer.GetComponent<ViewerCardWindow>().OnClose();
			}
			_tabs.OnClose();
			Assert.Null(Object.FindObjectOfType<CampaignContain>());
			Assert.True(_change._colliderButton.enabled);
			_change.OnClickModeButton();
			LobbyStart.RunUntil(() => UserCampaignManager.GetLastSelectModeSeason() == 1);
			// The window's quest button names season 2's quest, in progress.
			MainQuestMenuButton _questButton = LobbyStart.Find<CampaignChapterSelect>()._objectMainQuestButton.GetComponent<MainQuestMenuButton>();
			LobbyStart.RunUntil(() => _questButton._objectCurrentQuest.activeSelf && _questButton._labelCurrentTitle.text == "Clear season 2's first stage");
			PlayChapterStage();
			LobbyStart.AutoDeckOnReadyScreen().OnMainButtonsByStartClick();
			LobbyStart.RunUntil(() => _session.Requests("userCampaignSeason2StageClear").Count > 0, 60f);
			// Its clear opens chapter 2: the result's steps show the new chapter's box, and wait until it is closed.
			NewChapterMessageBox _newChapter = null;
			LobbyStart.RunUntil(() => (_newChapter = Object.FindObjectOfType<NewChapterMessageBox>()) != null, 30f);
			Assert.Equal("A new chapter has opened.", _newChapter._labelMent.text);
			Assert.Equal("Season 2 Chapter 2", _newChapter._labelChapterNum.text);
			Assert.Equal("The Ashen Pass", _newChapter._labelChapterName.text);
			Assert.Equal("icon_season2", _newChapter._objectIcon.GetComponent<UISprite>().spriteName);
			ResultWindow _result = LobbyStart.Find<ResultWindow>();
			EngineHost.RunFrames(30);
			Assert.False(_result._objectCampaignButtonList.activeSelf);
			_newChapter.OnClose();
			// The clear has done season 2's main quest: the result's quest guide shows it done, its reward offered; its close goes on.
			MainQuestGuideWindow _quest = _result._objectMainQuestWindow.GetComponent<MainQuestGuideWindow>();
			LobbyStart.RunUntil(() => _quest.gameObject.activeInHierarchy && _quest._labelQuestText.text == "Clear season 2's first stage");
			Assert.True(_quest._objectGetRewardButton.activeSelf);
			Assert.Contains(_session.Requests("missionInvenUpdate"), _request => _request.Contains("\"code\":\"101\",\"value\":\"1\""));
			_quest.OnClickClose();
			LobbyStart.RunUntil(() => !_newChapter.gameObject.activeSelf && _result._objectCampaignButtonList.activeSelf);

			Assert.Contains("\"campaign_number\":\"1\"", _session.Requests("userCampaignSeason2StageStart")[0]);
			Assert.Contains("\"battle_result\":\"1\"", _session.Requests("userCampaignSeason2StageClear")[0]);
			Assert.Empty(_session.Requests("userCampaignStageStart"));
		}
	}

	/// <summary>
	/// Season 2's stage 2 (reply overlay "campaignSeason2Stage2": stage 1 cleared), the player's season 2 frontier and so its
	/// story stage, with a tutorial: its battle button shows its story's talk first, the guide's line naming the player; the
	/// talk's next tap ends it and the stage's ready screen shows the tutorial at once, a step a tap (the first shows the line
	/// whole, the next goes on), which closes after its last step; the ready screen's question button shows it again from its
	/// first step.
	/// </summary>
	[Fact]
	public void AStagesStoryTalkAndTutorialShowBeforeItsBattleAndItsQuestionButtonShowsTheTutorialAgain()
	{
		using (Program.Session _session = LobbyStart.Start("campaignSeason2Stage2"))
		{
			OpenCampaign().OnClickModeButton();
			LobbyStart.RunUntil(() => UserCampaignManager.GetLastSelectModeSeason() == 1);
			// The map shows the last played stage's chapter, 1; the next chapter button moves it to chapter 2 (the player's
			// current), the previous back to 1.
			CampaignChapterSelect _chapters = LobbyStart.Find<CampaignChapterSelect>();
			Transform _mapCamera = LobbyStart.Find<CampaignChapterItemList>()._camera.transform;
			// Once the map has season 2's two chapters, and has focused one (0.3 s after the window's change).
			LobbyStart.RunUntil(() => _chapters._objectNextButton.activeInHierarchy && Object.FindObjectsOfType<CampaignModeTile>().Length == 2);
			EngineHost.RunFrames(15);
			LobbyStart.TapWhenOn(_chapters._objectNextButton);
			LobbyStart.RunUntil(() => _mapCamera.localPosition.x == 300f);
			LobbyStart.TapWhenOn(_chapters._objectPrevButton);
			LobbyStart.RunUntil(() => _mapCamera.localPosition.x == 0f);
			PlayChapterStage();
			LargeTalkWindow _talk = null;
			LobbyStart.RunUntil(() => (_talk = Object.FindObjectOfType<LargeTalkWindow>()) != null && _talk._talkLabel.text != "" && _talk._talkLabel.alpha == 1f, 30f);
			Assert.Equal("Guide", LobbyStart.Text(_talk._leftNameObject));
			Assert.Equal("Beyond this pass the old capital's raiders wait. Stay close, local.", _talk._talkLabel.text);
			Assert.Empty(_session.Requests("userCampaignSeason2StageStart"));
			_talk.OnClickNextStep();
			NewbieTutorialManager _tutorial = null;
			LobbyStart.RunUntil(() => (_tutorial = Object.FindObjectOfType<NewbieTutorialManager>()) != null, 30f);
			Assert.Equal((int)BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON2, BattlePlayManager.GetBattleModeType());
			Assert.Equal(2, BattlePlayManager.GetCampaignModeBattleBasic()._index);
			Assert.Equal("Guide: This stage's enemies stand in two rows, " + UserDataManager.UserData.GetID() + ".", _tutorial._labelNpcName.text + ": " + _tutorial._labelScriptText.text);
			_tutorial.OnNextStepButton();
			_tutorial.OnNextStepButton();
			Assert.Equal("Place your strongest heroes in front to face them.", _tutorial._labelScriptText.text);
			_tutorial.OnNextStepButton();
			_tutorial.OnNextStepButton();
			Assert.False(_tutorial.gameObject.activeSelf);

			LobbyStart.Find<BattleReadyExtendQuestionButton>().OnClickQuestion();
			Assert.True(_tutorial.gameObject.activeSelf);
			Assert.Equal("This stage's enemies stand in two rows, " + UserDataManager.UserData.GetID() + ".", _tutorial._labelScriptText.text);
		}
	}

	[Fact]
	public void RepeatBattleRunsTheStageAgainByItself()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			BattleReadyExtendWindow _ready = ReadyWithAutoDeck();
			_ready.GetComponent<BattleReadyExtendBattleRepeat>().OnClickRepeatSettingButton();
			LobbyStart.Find<BattleRepeatSettingWindow>().OnClickBattleStart();
			LobbyStart.RunUntil(() => _session.Requests("userCampaignStageClear").Count == 2, 60f);

			Assert.Equal(2, _session.Requests("userCampaignStageStart").Count);
			Assert.Equal(2, BattleRepeatManager.GetRepeatCount());
			Assert.True(BattleRepeatManager.IsBattleRepeat());
		}
	}

	[Fact]
	public void BackgroundBattleRunsItsRepeatsAndAppliesTheirResults()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _gold = UserDataManager.UserData.GetGold();
			// The special mode menu's rune link, then the first stage's repeat button opens the window by its stage.
			GameObject.Find("SpecialModeButton").SendMessage("OnClick");
			SpecialModeMenuButtonLink _link = null;
			LobbyStart.RunUntil(() => (_link = Object.FindObjectsOfType<SpecialModeMenuButtonLink>().FirstOrDefault(_l => _l.name == "SpecialModeLink" + SpecialModeType.SMT_RUNE)) != null);
			_link.OnClick();
			SpecialModeListItem _item = null;
			LobbyStart.RunUntil(() => (_item = Object.FindObjectsOfType<SpecialModeListItem>().FirstOrDefault(_i => _i._objectBattleButton.activeSelf)) != null);
			_item.OnClickBattleRepeatSetting();
			BackgroundBattleWindow _window = null;
			LobbyStart.RunUntil(() => (_window = Object.FindObjectOfType<BackgroundBattleWindow>()) != null);
			_window.RequestBackgroundBattleStart();
			// The start prompt's OK.
			LobbyStart.RunUntil(() => Object.FindObjectsOfType<MessageBox>().Any(_box => _box.name == "MessageBox"));
			Object.FindObjectsOfType<MessageBox>().First(_box => _box.name == "MessageBox").OnOk();
			// While it runs, the menu's badge opens the window on the rewards so far.
			LobbyStart.RunUntil(() => BackgroundBattleManager.Instance.GetBackgroundBattleRepeatDataByMode((int)BattleModeType.BATTLE_MODE_RUNE_DUNGEON)?.GetRepeatResultList().Count > 0, 20f);
			GameObject.Find("SpecialModeButton").SendMessage("OnClick");
			LobbyStart.RunUntil(() => _link.GetComponentInChildren<BackgroundBattleStateInfo>() != null);
			_link.GetComponentInChildren<BackgroundBattleStateInfo>().OnClickStateInfo();
			BattleRepeatSimpleGridItem[] _cells = null;
			LobbyStart.RunUntil(() => (_cells = Object.FindObjectsOfType<BattleRepeatSimpleGridItem>()).Length > 0);
			// The first run's 10 exp and 100 gold.
			Assert.Equal(new[] { "10", "100" }, _cells.Select(_cell => _cell._labelItemCount.text));
			// Once its end's refund (the cancel's reply) is counted with the runs' rewards.
			LobbyStart.RunUntil(() => _session.Requests("backgroundBattleCancel").Count > 0
				&& BackgroundBattleManager.Instance.GetBackgroundBattleRepeatDataByMode((int)BattleModeType.BATTLE_MODE_RUNE_DUNGEON).GetRepeatResultList().Count == 3, 20f);

			Assert.Contains("\"repeat_battle_count\":\"2\"", _session.Requests("backgroundBattleStart")[0]);
			Assert.Equal(2, _session.Requests("backgroundBattleTermResult").Count);
			Assert.Equal(_gold + 200, UserDataManager.UserData.GetGold());
			Assert.Equal(90, UserDataManager.UserData.GetMovement());
			Assert.Equal(BackgroundBattleEndType.BBET_COMPLETE_COUNT, BackgroundBattleManager.Instance.GetBackgroundBattleRepeatDataByMode((int)BattleModeType.BATTLE_MODE_RUNE_DUNGEON).GetEndType());
		}
	}

	/// <summary>
	/// Story mode from the lobby's button: its story books' tab lists the book, whose tap opens its pages in the book
	/// window (next page; none before the first or past the last); the relationships' tab opens its page; each season's talk book lists its campaign chapters. A
	/// player who has cleared season 2 (reply overlay "season2Cleared") replays its second chapter's stage's talk from it.
	/// </summary>
	[Fact]
	public void StoryModesTabsListTheBooksWhosePagesOpen()
	{
		using (Program.Session _session = LobbyStart.Start("season2Cleared"))
		{
			LobbyStart.Find<StoryModeButton>().OnClickStoryMode();
			StoryModeTabWindow _window = LobbyStart.Find<StoryModeTabWindow>();
			StoryModeItem _book = null;
			LobbyStart.RunUntil(() => (_book = Object.FindObjectsOfType<StoryModeItem>().FirstOrDefault(_item => _item._labelName.text != string.Empty)) != null);
			Assert.Equal("The Knight's Oath", _book._labelName.text);
			Assert.False(_book._objectLock.activeSelf);
			_book.OnClickStoryModeItem();
			StoryBookWindow _pages = LobbyStart.Find<StoryBookWindow>();
			Assert.Equal("1 / 2", _pages._labelPage.text);
			Assert.Equal(new[] { "STORY_01" }, ActivePages(_pages._objectWebNovelArt));
			Assert.Equal(new[] { "STORY_01_TEXT" }, ActivePages(_pages._objectNovelText));
			_pages._objectPrevPage.SendMessage("OnClick");
			_pages._objectNextPage.SendMessage("OnClick");
			Assert.Equal("2 / 2", _pages._labelPage.text);
			Assert.Equal(new[] { "STORY_02" }, ActivePages(_pages._objectWebNovelArt));
			Assert.Empty(ActivePages(_pages._objectNovelText));
			_pages._objectNextPage.SendMessage("OnClick");
			_pages._objectPrevPage.SendMessage("OnClick");
			Assert.Equal("1 / 2", _pages._labelPage.text);
			_pages.GetComponent<ModalWindow>().OnClose();
			Assert.False(_pages.gameObject.activeSelf);
			EngineHost.RunFrames(1);

			// The relationships' tab: its one page, with no page buttons.
			TabWindow _tabs = _window.GetComponent<TabWindow>();
			_tabs._objectButtonList[1].SendMessage("OnPress", true);
			Assert.False(_book.gameObject.activeInHierarchy);
			StoryBookrRelationshipsItem _relationship = Object.FindObjectsOfType<StoryBookrRelationshipsItem>().First(_item => _item._labelName.text != string.Empty);
			Assert.Equal("Sworn Companions", _relationship._labelName.text);
			_relationship.OnClickRelationshipsItem();
			Assert.True(_pages.gameObject.activeSelf);
			Assert.Equal(string.Empty, _pages._labelPage.text);
			Assert.False(_pages._objectNextPage.activeSelf);
			Assert.Equal(new[] { "STORY_11" }, ActivePages(_pages._objectWebNovelArt));
			_pages.GetComponent<ModalWindow>().OnClose();

			// Each season's talk book (season 2's tab shows, that season open) lists its chapters, the first selected.
			Assert.True(_tabs._objectButtonList[3].activeSelf);
			_tabs._objectButtonList[2].SendMessage("OnPress", true);
			Assert.Equal(new[] { "1.The Frontier" }, ChapterTitles());
			_tabs._objectButtonList[3].SendMessage("OnPress", true);
			Assert.Equal(new[] { "1.The Old Capital", "2.The Ashen Pass" }, ChapterTitles());
			// The second chapter's stage with a talk, its one talk button; its tap replays the talk and marks it and its chapter
			// as the last opened (their clips).
			StoryTalkBookGroupGridItem _chapter = Object.FindObjectsOfType<StoryTalkBookGroupGridItem>().Single(_row => _row._labelGroupTitle.text == "2.The Ashen Pass");
			_chapter.OnClickGroup();
			StoryTalkBookListGridItem _stage = Object.FindObjectsOfType<StoryTalkBookListGridItem>().Single();
			Assert.Equal("Season 2 Campaign-The Ashen Pass 2-1", _stage._labelStageName.text);
			StoryTalkBookItemButton[] _talkButtons = _stage.GetComponentsInChildren<StoryTalkBookItemButton>();
			Assert.Equal(new[] { "Talk 1" }, _talkButtons.Select(_button => _button._labelText.text));
			Assert.True(_talkButtons[0]._collider.enabled);
			_talkButtons[0].OnClick();
			Assert.True(_talkButtons[0]._objectClip.activeSelf && _chapter._objectClip.activeSelf);
			LargeTalkWindow _talk = null;
			LobbyStart.RunUntil(() => (_talk = Object.FindObjectOfType<LargeTalkWindow>()) != null && _talk._talkLabel.text != "" && _talk._talkLabel.alpha == 1f, 30f);
			Assert.Equal("Beyond this pass the old capital's raiders wait. Stay close, local.", _talk._talkLabel.text);
			_talk.OnClickNextStep();
			LobbyStart.RunUntil(() => !_talk.gameObject.activeSelf);
			_window.GetComponent<ModalWindow>().OnClose();
			Assert.False(_window.gameObject.activeSelf);
		}
	}

	static string[] ActivePages(GameObject _parent)
	{
		return _parent.GetComponentsInChildren<Transform>().Where(_page => _page.parent == _parent.transform && _page.gameObject.activeSelf).Select(_page => _page.name.Replace("(Clone)", string.Empty)).ToArray();
	}

	static string[] ChapterTitles()
	{
		return Object.FindObjectsOfType<StoryTalkBookGroupGridItem>().Select(_row => _row._labelGroupTitle.text).ToArray();
	}
}
