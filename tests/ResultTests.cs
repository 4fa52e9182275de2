using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each battle mode's result left by the buttons it shows: the campaign's next stage (its stage window, whose battle
/// button opens the next stage's ready screen), OK and retry, and the stars each stage earned; the devil castle's and the world
/// boss's retry; the arena's re-match; the escort's retry through its cost box; the battle log.
/// </summary>
public class ResultTests
{
	/// <summary>The lobby's campaign button, then the campaign window's chapter tile once it shows (it opens the stage window).</summary>
	static CampaignContain OpenChapter()
	{
		LobbyStart.Find<CampaignModeSeasonButtonLink>().OnClickModeButton();
		CampaignModeTile _tile = null;
		LobbyStart.RunUntil(() => (_tile = Object.FindObjectOfType<CampaignModeTile>()) != null);
		EngineHost.RunFrames(10);
		_tile.OnClickChapter();
		return StageWindow();
	}

	/// <summary>The campaign's stage window once its battle button shows.</summary>
	static CampaignContain StageWindow()
	{
		CampaignContain _contain = null;
		LobbyStart.RunUntil(() => (_contain = Object.FindObjectOfType<CampaignContain>()) != null && _contain._objectBattleButton.activeSelf);
		return _contain;
	}

	/// <summary>
	/// Scene 7's ready window once its buttons show; with no deck yet, characters 5 and 2 (as a new player's, with no auto
	/// deck yet) from its list on the grid's first two cells; then the battle's frames in longer steps.
	/// </summary>
	static BattleReadyExtendWindow ReadyWithTwo()
	{
		BattleReadyExtendWindow _ready = null;
		LobbyStart.RunUntil(() => (_ready = Object.FindObjectOfType<BattleReadyExtendWindow>()) != null && _ready._objectMainButtons.activeInHierarchy, 30f);
		if (BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true) == 0)
		{
			BattleReadyExtendCharInven _list = LobbyStart.CharList(_ready);
			LobbyStart.PlaceOnCell(_list, 5, 0);
			LobbyStart.PlaceOnCell(_list, 2, 1);
		}
		EngineHost.frameStep = 0.2f;
		return _ready;
	}

	/// <summary>The result window's buttons of its list (by the list's field) once it shows them (the active ones, by name).</summary>
	static GameObject[] Buttons(System.Func<ResultWindow, GameObject> _field)
	{
		ResultWindow _result = null;
		LobbyStart.RunUntil(() => (_result = Object.FindObjectOfType<ResultWindow>()) != null, 30f);
		GameObject _list = _field(_result);
		LobbyStart.RunUntil(() => _list.activeInHierarchy && _list.GetComponentsInChildren<UIButton>().Length > 0, 30f);
		return _list.GetComponentsInChildren<UIButton>().Select(_button => _button.gameObject).ToArray();
	}

	/// <summary>A button's tap.</summary>
	static void Tap(GameObject[] _buttons, string _name)
	{
		_buttons.Single(_button => _button.name == _name).SendMessage("OnClick");
	}

	/// <summary>The stage window's row of that stage number (1-2), by its title.</summary>
	static CampaignStageGridItem Row(CampaignContain _contain, int _number)
	{
		return _contain.GetComponentsInChildren<CampaignStageGridItem>().Single(_item => LobbyStart.Text(_item._objectStageTitle.GetComponent<CampaignStageTitle>()._objectTitle) == "1-" + _number);
	}

	/// <summary>The stars lit on the stage window's row of that stage number (1-2).</summary>
	static int RowStars(CampaignContain _contain, int _number)
	{
		CampaignStageGridItem _row = Row(_contain, _number);
		return _row._objectStageTitle.GetComponent<CampaignStageTitle>()._objectStars.Count(_star => _star.activeSelf);
	}

	/// <summary>
	/// A new player's stage 1, won with characters 5 and 2: the result offers next stage and OK; next stage opens the stage
	/// window in the battle scene on stage 2, the frontier moved on and stage 1's row lit with the stars won; its battle
	/// button opens stage 2's ready screen. Stage 2 won, its clear stars stage 2 (as its start asked) and moves the
	/// frontier on; OK leads to the lobby, where stage 2's row shows its stars.
	/// </summary>
	[Fact]
	public void ACampaignWinLeadsToTheNextStageAndItsStarsLandOnTheStagePlayed()
	{
		using (Program.Session _session = LobbyStart.Start("campaignNew"))
		{
			OpenChapter().OnStageBattleClick();
			ReadyWithTwo().OnMainButtonsByStartClick();
			LobbyStart.RunUntil(() => _session.Requests("userCampaignStageClear").Count == 1, 60f);
			int _stars1 = BattlePlayManager.GetResultStar();
			Assert.InRange(_stars1, 1, 3);
			GameObject[] _buttons = Buttons(_r => _r._objectCampaignButtonList);
			Assert.Equal(new[] { "NextStage", "Ok" }, _buttons.Select(_button => _button.name));
			// The result's tutorial button opens the win's lesson (the loss's below).
			Assert.Equal("After a victory", LobbyStart.TutorialLesson(LobbyStart.Find<ResultWindow>()._objectTutorialButton));
			Tap(_buttons, "NextStage");
			CampaignContain _contain = StageWindow();
			Assert.Equal(2, UserCampaignManager.GetStageNumber(0, 0));
			Assert.Equal(_stars1, UserCampaignManager.GetStageClearStar(0, 0, 1));
			Assert.Equal(_stars1, RowStars(_contain, 1));
			Assert.Equal(0, RowStars(_contain, 2));
			ResultWindow _result = LobbyStart.Find<ResultWindow>();
			_contain.OnStageBattleClick();
			LobbyStart.RunUntil(() => _result == null, 30f);
			BattleReadyExtendWindow _ready = ReadyWithTwo();
			Assert.Equal(2, BattlePlayManager.GetCampaignModeBattleBasic()._index);
			_ready.OnMainButtonsByStartClick();
			LobbyStart.RunUntil(() => _session.Requests("userCampaignStageClear").Count == 2, 60f);
			Assert.Contains("\"campaign_number\":\"2\"", _session.Requests("userCampaignStageStart")[1]);
			int _stars2 = BattlePlayManager.GetResultStar();
			LobbyStart.RunUntil(() => UserCampaignManager.GetStageNumber(0, 0) == 3);
			Assert.Equal(_stars2, UserCampaignManager.GetStageClearStar(0, 0, 2));
			Assert.Equal(_stars1, UserCampaignManager.GetStageClearStar(0, 0, 1));

			Tap(Buttons(_r => _r._objectCampaignButtonList), "Ok");
			LobbyStart.RunUntil(() => SceneManager.GetActiveScene().buildIndex == (int)LevelType.LT_LOBBY && !LoadingManager.IsNotChangeLevel(), 30f);
			EngineHost.frameStep = 1f / 30f;
			_contain = OpenChapter();
			Assert.Equal(_stars2, RowStars(_contain, 2));
		}
	}

	/// <summary>
	/// Stage 1, tapped in the stage window (whose own choice is its last open stage, 2) and lost with one character placed
	/// by hand, offers retry and OK; retry starts the same stage again.
	/// </summary>
	[Fact]
	public void ACampaignLossIsRetried()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			CampaignContain _contain = OpenChapter();
			Row(_contain, 1).OnClickStage();
			_contain.OnStageBattleClick();
			BattleReadyExtendWindow _ready = null;
			LobbyStart.RunUntil(() => (_ready = Object.FindObjectOfType<BattleReadyExtendWindow>()) != null && _ready._objectMainButtons.activeInHierarchy, 30f);
			LobbyStart.PlaceOnCell(LobbyStart.CharList(_ready), 3, 0);
			EngineHost.frameStep = 0.2f;
			_ready.OnMainButtonsByStartClick();
			GameObject[] _buttons = Buttons(_r => _r._objectCampaignButtonList);
			Assert.Contains("\"battle_result\":\"2\"", _session.Requests("userCampaignStageClear")[0]);
			Assert.Equal(new[] { "Ok", "Retry" }, _buttons.Select(_button => _button.name));
			ResultWindow _result = LobbyStart.Find<ResultWindow>();
			Assert.Equal("After a defeat", LobbyStart.TutorialLesson(_result._objectTutorialButton));
			// The battle log opens on its characters' page: a row each of the battle's characters, titled as computed.
			_result.OnClickBattleLog();
			EngineHost.RunFrames(2);
			BattleLogCharItem[] _rows = Object.FindObjectsOfType<BattleLogCharItem>();
			System.Collections.Generic.List<BattleLogBasic> _log = BattleSummaryManager.GetCharBattleLogBasicList();
			Assert.NotEmpty(_rows);
			Assert.Equal(_log.Take(6).Select(_basic => _basic._elementName), _rows.Select(_row => _row._labelTitle.text));
			// The total tab's tap turns the page to the battle's totals; the window closes by its own close.
			BattleLogTabWindow _tabs = LobbyStart.Find<BattleLogTabWindow>();
			_tabs._objectButtonList[(int)BattleLogTabType.BLT_TOTAL].SendMessage("OnPress", true);
			Assert.Equal(BattleSummaryManager.GetTotalLogBasicList().Take(6).Select(_basic => _basic._elementName), Object.FindObjectsOfType<BattleLogTotalItem>().Select(_row => _row._labelInfoTitle.text));
			Assert.Empty(Object.FindObjectsOfType<BattleLogCharItem>());
			// The formation tab's first row, the efficiency, shows each side's deck value moved so that the two stay as far
			// apart (squared) as the strength each side has left, each its live share of its own deck value.
			_tabs._objectButtonList[(int)BattleLogTabType.BLT_FORMATION].SendMessage("OnPress", true);
			BattleLogBasic _efficiency = BattleSummaryManager.GetFormationLogBasicList()[0];
			Assert.Contains(_efficiency._redElementValueText1, Object.FindObjectsOfType<BattleLogTotalItemInfo>().Select(_info => _info._labelValue.text));
			float _blueDeck = BattlePlayManager.GetDeckValue(TeamType.TEAM_BLUE), _redDeck = BattlePlayManager.GetDeckValue(TeamType.TEAM_RED);
			float _blueLeft = BattlePlayManager.GetLivePer(TeamType.TEAM_BLUE) * _blueDeck, _redLeft = BattlePlayManager.GetLivePer(TeamType.TEAM_RED) * _redDeck;
			float _blueMoved = _efficiency._blueElementValue1 * _blueDeck, _redMoved = _efficiency._redElementValue1 * _redDeck;
			Assert.InRange(_blueMoved * _blueMoved - _redMoved * _redMoved - (_blueLeft * _blueLeft - _redLeft * _redLeft), -2f * (_blueDeck + _redDeck), 2f * (_blueDeck + _redDeck));
			_tabs.GetComponent<ModalWindow>().OnClose();
			EngineHost.RunFrames(2);
			Assert.False(_tabs.gameObject.activeSelf);
			Tap(_buttons, "Retry");
			LobbyStart.RunUntil(() => _result == null, 30f);
			ReadyWithTwo().OnMainButtonsByStartClick();
			LobbyStart.RunUntil(() => _session.Requests("userCampaignStageStart").Count == 2);
			Assert.All(_session.Requests("userCampaignStageStart"), _start => Assert.Contains("\"campaign_number\":\"1\"", _start));
		}
	}

	/// <summary>
	/// A devil castle floor's result shows OK and retry; its score row shows the clear's score, and its info opens the
	/// score's breakdown (the damage a turn, the special terms that the clear sent met, the total), which closes; its posts
	/// button lists the floor's posts. Retry hands the floor to the scene's devil castle starter, whose ready screen plays
	/// the same floor again to its clear.
	/// </summary>
	[Fact]
	public void ADevilCastleFloorIsRetriedFromItsResult()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			GameObject.Find("ChallengeButton").SendMessage("OnClick");
			LobbyStart.RunUntil(() => Object.FindObjectOfType<DevilCastleModeButtonLink>() != null);
			LobbyStart.Find<DevilCastleModeButtonLink>().OnClickEnterCastle();
			LobbyStart.RunUntil(() => _session.Requests("selectCastleTopData").Count > 0 && Object.FindObjectOfType<DevilCastleGridItem>() != null);
			LobbyStart.Find<DevilCastleRewardInfo>().OnClickEnterCastle();
			LobbyStart.AutoDeckOnReadyScreen().OnMainButtonsByStartClick();
			GameObject[] _buttons = Buttons(_r => _r._objectDevilCastleButtonList);
			Assert.Equal(new[] { "Ok", "Retry" }, _buttons.Select(_button => _button.name));
			ResultWindow _result = LobbyStart.Find<ResultWindow>();
			// The score row and the breakdown's total show the score that the clear computed and sent.
			string _sent = new JSONObject(_session.Requests("castleStageClear")[0]).GetField("castle_clear_point").str;
			DevilCastleResultScoreIcon _score = null;
			LobbyStart.RunUntil(() => (_score = Object.FindObjectOfType<DevilCastleResultScoreIcon>()) != null, 30f);
			Assert.Equal(_sent, LobbyStart.Text(_score._objectScore));
			_score.OnClickInfo();
			DevilCastleBattleResultTooltip _tooltip = LobbyStart.Find<DevilCastleBattleResultTooltip>();
			Assert.Equal(_sent, LobbyStart.Text(_tooltip._objectTotalScore));
			Assert.Equal((int.Parse(LobbyStart.Text(_tooltip._objectTotalDamage)) / int.Parse(LobbyStart.Text(_tooltip._objectUsedTurns))).ToString(), LobbyStart.Text(_tooltip._objectAScore));
			int _termsMet = System.Text.RegularExpressions.Regex.Matches(_session.Requests("castleStageClear")[0], "special_condition.\":\"1\"").Count;
			Assert.Equal(_termsMet + " special terms met", LobbyStart.Text(_tooltip._objectSpecialTermsCount));
			_tooltip.OnClickClose();
			Assert.Null(Object.FindObjectOfType<DevilCastleBattleResultTooltip>());
			// The result's posts button lists the floor's posts.
			LobbyStart.Find<ResultStageReviewPostsButton>().OnClickReviewPosts();
			LobbyStart.RunUntil(() => Object.FindObjectsOfType<ReviewGridItem>().Length == 2);
			Assert.Equal("Devil castle - Floor 1", LobbyStart.Find<ReviewWindow>()._labelTitle.text);
			Assert.Contains("\"board_main\":\"17\",\"board_sub\":\"1\"", _session.Requests("selectBoard").Single());
			Tap(_buttons, "Retry");
			LobbyStart.RunUntil(() => _result == null, 30f);
			LobbyStart.AutoDeckOnReadyScreen().OnMainButtonsByStartClick();
			LobbyStart.RunUntil(() => _session.Requests("castleStageClear").Count == 2, 60f);
			Assert.Equal((int)BattleModeType.BATTLE_MODE_DEVIL_CASTLE, BattlePlayManager.GetBattleModeType());
			Assert.All(_session.Requests("castleStageStart"), _request => Assert.Contains("\"stage_index\":\"1\"", _request));
			Assert.Equal(2, _session.Requests("castleStageStart").Count);
		}
	}

	/// <summary>
	/// A world boss battle's result shows OK and retry; its point icon shows the battle's points (the default and the play
	/// points), and its tap opens the battle's point detail, a row a character of the deck. Retry hands the boss to the
	/// scene's world boss starter, whose battle plays again; each fight adds the points it sent to the player's total.
	/// </summary>
	[Fact]
	public void AWorldBossBattleIsRetriedFromItsResult()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			GameObject.Find("ChallengeButton").SendMessage("OnClick");
			LobbyStart.RunUntil(() => Object.FindObjectOfType<WorldBossModeButtonLink>() != null);
			LobbyStart.Find<WorldBossModeButtonLink>().OnClickEnterWorldBoss();
			LobbyStart.RunUntil(() => _session.Requests("worldbossGroupList").Count > 0);
			int _points = WorldBossManager.UserInfo.TotalPoint;
			LobbyStart.Find<WorldBossModeWindow>().OnClickBattleEnter();
			LobbyStart.AutoDeckOnReadyScreen().OnMainButtonsByStartClick();
			GameObject[] _buttons = Buttons(_r => _r._objectWorldBossModeButtonList);
			Assert.Equal(new[] { "Ok", "Retry" }, _buttons.Select(_button => _button.name));
			ResultWindow _result = LobbyStart.Find<ResultWindow>();
			WorldBossResultPointIcon _point = null;
			LobbyStart.RunUntil(() => (_point = Object.FindObjectOfType<WorldBossResultPointIcon>()) != null, 30f);
			Assert.Equal((WorldBossManager.DefaultPoint + WorldBossManager.PlayPoint).ToString(), LobbyStart.Text(_point._objectTotalPoint));
			Assert.NotEqual("0", LobbyStart.Text(_point._objectTotalPoint));
			_point.OnClickPointDetailWindow();
			LobbyStart.RunUntil(() => Object.FindObjectsOfType<WorldBossCharPointDetailItem>().Length == BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true));
			Assert.True(LobbyStart.Find<WorldBossCharPointDetailWindow>().gameObject.activeInHierarchy);
			Tap(_buttons, "Retry");
			LobbyStart.RunUntil(() => _result == null, 30f);
			LobbyStart.AutoDeckOnReadyScreen().OnMainButtonsByStartClick();
			LobbyStart.RunUntil(() => _session.Requests("worldbossBattleClear").Count == 2, 60f);
			Assert.Equal(2, _session.Requests("worldbossBattleStart").Count);
			// Each fight adds to the player's total the points its clear sent.
			int _sent = _session.Requests("worldbossBattleClear").Sum(_body => int.Parse(new JSONObject(_body).GetField("play_point").str));
			LobbyStart.RunUntil(() => WorldBossManager.UserInfo.TotalPoint == _points + _sent);
		}
	}

	/// <summary>
	/// An escort point lost with one character: its retry asks for the target's revival by its cost box (the currency and
	/// count of the escort's table), whose OK sends escortBattleRetry and starts the point's battle again.
	/// </summary>
	[Fact]
	public void AnEscortLossIsRetriedThroughItsCostBox()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			GameObject.Find("ChallengeButton").SendMessage("OnClick");
			LobbyStart.RunUntil(() => Object.FindObjectOfType<EscortMenuButtonLink>() != null);
			LobbyStart.Find<EscortMenuButtonLink>().OnClick();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<EscortInformationWindow>() != null);
			LobbyStart.Find<EscortInformationWindow>().OnClickEscortBattleStart();
			BattleReadyExtendWindow _ready = null;
			LobbyStart.RunUntil(() => (_ready = Object.FindObjectOfType<BattleReadyExtendWindow>()) != null && _ready._objectMainButtons.activeInHierarchy, 30f);
			LobbyStart.PlaceOnCell(LobbyStart.CharList(_ready), 3, 0);
			EngineHost.frameStep = 0.2f;
			_ready.OnMainButtonsByStartClick();
			BattleScriptWindow _script = null;
			LobbyStart.RunUntil(() => (_script = Object.FindObjectOfType<BattleScriptWindow>()) != null, 60f);
			_script.OnNextStepButton();
			EngineHost.RunFrames(1);
			_script.OnNextStepButton();
			ResultWindow _result = null;
			LobbyStart.RunUntil(() => (_result = Object.FindObjectOfType<ResultWindow>()) != null && _result._objectEscortButtonList.GetComponent<EscortButtonList>()._objectRecoverEndRetryButton.activeInHierarchy, 30f);
			_result.OnClickRetryStage();
			CurrencyUseMessageBox _box = LobbyStart.Find<CurrencyUseMessageBox>();
			Assert.Empty(_session.Requests("escortBattleRetry"));
			_box.OnOk();
			LobbyStart.RunUntil(() => _session.Requests("escortBattleRetry").Count == 1);
			LobbyStart.RunUntil(() => _result == null, 30f);
			LobbyStart.RunUntil(() => (_ready = Object.FindObjectOfType<BattleReadyExtendWindow>()) != null && _ready._objectMainButtons.activeInHierarchy, 30f);
			Assert.Equal((int)BattleModeType.BATTLE_MODE_ESCORT, BattlePlayManager.GetBattleModeType());
		}
	}

	/// <summary>
	/// An arena match played through its draft (in each of the player's turns its usable characters on free cells, then the
	/// turn's end) to its result, which shows OK and re-match; re-match opens the matching window, which matches again and
	/// loads the next battle, whose draft is played afresh to its result.
	/// </summary>
	[Fact]
	public void AnArenaResultIsLeftByItsReMatch()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			PvpTests.StartArenaMatch(_session);
			GameObject[] _buttons = Buttons(_r => _r._objectArenaModeButtonList);
			Assert.Single(_session.Requests("arenaBattleClear"));
			Assert.Equal(new[] { "Ok", "ReMatch" }, _buttons.Select(_button => _button.name));
			ResultWindow _result = LobbyStart.Find<ResultWindow>();
			Tap(_buttons, "ReMatch");
			Assert.True(_result._objectArenaMacthingWindow.activeSelf);
			LobbyStart.RunUntil(() => _session.Requests("arenaMatch").Count == 2);
			LobbyStart.RunUntil(() => _result == null, 30f);
			Assert.Equal((int)BattleModeType.BATTLE_MODE_ARENA, BattlePlayManager.GetBattleModeType());
			// The re-match's room starts afresh: its draft places the player's heroes again, and its battle ends in a result.
			PvpTests.PlayArenaDraft(_session, "arenaBattleStart", 2);
			Assert.Equal(6, _session.Requests("arenaMatchDeckSetting").Count);
			Assert.Equal(ArenaManager.GetUsableCharList().Count, BattlePlayManager.GetOwnerBattleCharList().Count(_c => _c.GetChar() != null));
			LobbyStart.RunUntil(() => _session.Requests("arenaBattleClear").Count == 2, 120f);
			Assert.Equal(new[] { "Ok", "ReMatch" }, Buttons(_r => _r._objectArenaModeButtonList).Select(_button => _button.name));
		}
	}
}
