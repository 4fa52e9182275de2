using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The special modes from the lobby: a stage of the mode window, the ready screen's start, the battle in scene 7, its clear and what it applied.</summary>
public class SpecialModeTests
{
	/// <summary>The lobby's special-mode button, then the menu's link of that mode (returned).</summary>
	static SpecialModeMenuButtonLink OpenMode(SpecialModeType _type)
	{
		Object.FindObjectsOfType<LobbyButtonTabLink>().Single(_button => _button.name == "SpecialModeButton").SendMessage("OnClick");
		SpecialModeMenuButtonLink _link = Object.FindObjectsOfType<SpecialModeMenuButtonLink>().Single(_item => _item._type == _type);
		_link.OnClick();
		return _link;
	}

	/// <summary>The list's row that shows the tab's stage of that place (rows stand a row's size apart, the first on top), once shown.</summary>
	static SpecialModeListItem StageRow(int _place)
	{
		SpecialModeListItem _row = null;
		LobbyStart.RunUntil(() => (_row = Object.FindObjectsOfType<SpecialModeListItem>().FirstOrDefault(_item =>
			Mathf.RoundToInt(-_item.transform.localPosition.y / _item.transform.parent.GetComponent<UIWrapContent>().itemSize) == _place - 1)) != null);
		return _row;
	}

	/// <summary>A row's battle, the ready screen's auto deck and start, the battle to its clear request and the result window's OK, back to the lobby.</summary>
	static void PlayStage(Program.Session _session, SpecialModeListItem _row, string _clearEndpoint)
	{
		int _clears = _session.Requests(_clearEndpoint).Count;
		_row.OnClickBattle();
		LobbyStart.AutoDeckOnReadyScreen().OnMainButtonsByStartClick();
		LobbyStart.RunUntil(() => _session.Requests(_clearEndpoint).Count > _clears, 60f);
		LobbyStart.RunUntil(() => Object.FindObjectOfType<ResultWindow>() != null, 30f);
		EngineHost.RunFrames(30);
		LobbyStart.Find<ResultWindow>().OnClickOk();
		EngineHost.frameStep = 1f / 30f;
		LobbyStart.RunUntil(() => SceneManager.GetActiveScene().buildIndex == (int)LevelType.LT_LOBBY && !LoadingManager.IsNotChangeLevel(), 30f);
		EngineHost.RunFrames(10);
	}

	/// <summary>The rune mode from the lobby's mode menu: stage 1 plays (stage 2 locked till then), the lobby reopens the rune window, where stage 2 plays and stage 3 shows locked.</summary>
	[Fact]
	public void RuneStagesOneAndTwoPlayInTurnWithTheNextLocked()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _gold = UserDataManager.UserData.GetGold();
			OpenMode(SpecialModeType.SMT_RUNE);
			Assert.True(StageRow(1)._objectBattleButton.activeSelf);
			// Its one tab reads the mode's title.
			TabButton _tab = LobbyStart.Find<SpecialModeWindow>()._tabButtonList[0].GetComponent<TabButton>();
			Assert.Equal("Rune Dungeon", _tab._labelTitle.text);
			Assert.Equal("Rune dungeon", LobbyStart.TutorialLesson(LobbyStart.Find<SpecialModeWindow>()._objectTutorialButton));
			Assert.True(StageRow(2)._objectImpossibility.activeSelf);
			PlayStage(_session, StageRow(1), "runeBattleClear");

			Assert.Contains("\"xml_index\":\"1\"", _session.Requests("runeBattleStart").Single());
			Assert.Contains("\"battle_result\":\"1\"", _session.Requests("runeBattleClear")[0]);
			Assert.Equal(_gold + 100, UserDataManager.UserData.GetGold());
			Assert.NotNull(EquipInvenManager.GetEquipInvenByIndex(900));
			// The lobby reopens the rune window: the clear opened stage 2; stage 3 stays locked.
			Assert.True(LobbyStart.Find<SpecialModeWindow>().gameObject.activeInHierarchy);
			Assert.True(StageRow(2)._objectBattleButton.activeSelf);
			Assert.False(StageRow(3)._objectBattleButton.activeSelf);
			Assert.True(StageRow(3)._objectImpossibility.activeSelf);

			PlayStage(_session, StageRow(2), "runeBattleClear");
			Assert.Contains("\"xml_index\":\"2\"", _session.Requests("runeBattleStart")[1]);
			Assert.True(StageRow(3)._objectBattleButton.activeSelf);
		}
	}

	/// <summary>
	/// The growth mode from the lobby's mode menu, with two wins left today: it opens on today's tab, whose stage alone is
	/// playable (another day's shows its caution); a win takes a win; the result's retry plays the stage again and takes the
	/// day's last; retried again, its start is refused with no plays left, and the back key's pause window leads home.
	/// </summary>
	[Fact]
	public void GrowthStageOfTodayPlaysToItsClear_ItsRetryTakesTheLastWin_AndIsThenRefusedAndLeftFromThePause()
	{
		using (Program.Session _session = LobbyStart.Start("growthTwoWins"))
		{
			int _wins = UserDataManager.DailyData.GetGrowthModeWinLimitCount();
			SpecialModeMenuButtonLink _link = OpenMode(SpecialModeType.SMT_GROWTH);
			LobbyStart.RunUntil(() => Object.FindObjectsOfType<SpecialModeListItem>().Any(_item => _item._objectBattleButton.activeSelf));
			Assert.Equal(GlobalDateManager.GetTodayWeek(), SpecialModeManager.GetCurrentTabIndex());
			Assert.False(_link.transform.parent.gameObject.activeSelf);
			// Today's stage closes at the day's end: the window counts the time down.
			GameObject _remain = LobbyStart.Find<SpecialModeWindow>()._objectRemainSecLabel;
			LobbyStart.RunUntil(() => LobbyStart.Text(_remain) != string.Empty);
			Assert.Matches("^Closes in (\\d+h( \\d+m)?|\\d+m|Less than a minute)$", LobbyStart.Text(_remain));

			// Another day's tab: its stage shows the caution's text instead of its battle.
			TabWindow _tabs = LobbyStart.Find<SpecialModeWindow>()._objectTabWindow.GetComponent<TabWindow>();
			int _today = GlobalDateManager.GetTodayWeek();
			// Its seven tabs read their titles.
			Assert.All(_tabs._objectButtonList, _button => Assert.Equal("Growth Dungeon", _button.GetComponent<TabButton>()._labelTitle.text));
			_tabs._objectButtonList[(_today + 1) % 7].SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => StageRow(1)._objectCaution.activeSelf);
			Assert.False(StageRow(1)._objectBattleButton.activeSelf);
			Assert.Equal("Open on its day only.", StageRow(1)._objectCaution.GetComponent<nguiTextChanger>()._uiLabel.text);
			// Tomorrow's stage counts down to its opening instead.
			LobbyStart.RunUntil(() => LobbyStart.Text(_remain).StartsWith("Opens in "));
			_tabs._objectButtonList[_today].SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => StageRow(1)._objectBattleButton.activeSelf);
			StageRow(1).OnClickBattle();
			LobbyStart.AutoDeckOnReadyScreen().OnMainButtonsByStartClick();
			LobbyStart.RunUntil(() => _session.Requests("growthBattleClear").Count > 0, 60f);
			LobbyStart.RunUntil(() => Object.FindObjectOfType<ResultWindow>() != null, 30f);
			EngineHost.RunFrames(30);
			Assert.Contains("\"battle_result\":\"1\"", _session.Requests("growthBattleClear")[0]);
			Assert.Equal(_wins - 1, UserDataManager.DailyData.GetGrowthModeWinLimitCount());
			// Its retry and OK stand side by side, right to left (each sprite 160 wide, 10 overlapping).
			SpecialModeButtonList _buttons = LobbyStart.Find<SpecialModeButtonList>();
			Assert.Equal(new[] { 0f, -150f }, new[] { _buttons._objectRetryButton.transform.localPosition.x, _buttons._objectOk.transform.localPosition.x });

			// The result's retry opens the same stage's ready screen and plays it again, which takes the day's last win.
			LobbyStart.Find<ResultWindow>().OnClickRetryStage();
			EngineHost.frameStep = 1f / 30f;
			LobbyStart.AutoDeckOnReadyScreen().OnMainButtonsByStartClick();
			LobbyStart.RunUntil(() => _session.Requests("growthBattleClear").Count == 2, 60f);
			Assert.Equal(2, _session.Requests("growthBattleStart").Count);
			Assert.Contains("\"battle_result\":\"1\"", _session.Requests("growthBattleClear")[1]);
			LobbyStart.RunUntil(() => UserDataManager.DailyData.GetGrowthModeWinLimitCount() == _wins - 2, 30f);
			LobbyStart.RunUntil(() => Object.FindObjectOfType<ResultWindow>() != null, 30f);
			EngineHost.RunFrames(30);

			// Its retry again: the start is refused (no plays left, none to buy).
			LobbyStart.Find<ResultWindow>().OnClickRetryStage();
			EngineHost.frameStep = 1f / 30f;
			LobbyStart.AutoDeckOnReadyScreen().OnMainButtonsByStartClick();
			Assert.Equal(1, BattlePlayManager.GetSpecialModeBattleBasic()._index);
			MessageBox _box = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();
			LobbyStart.RunUntil(() => _box.gameObject.activeInHierarchy);
			Assert.Equal("No plays left today.", _box._labelMent.text);
			Assert.Equal("No plays left", LobbyStart.Text(LobbyStart.Find<BattleReadyExtendStartButton>()._objectDisableTitle));
			// The back key closes the box, and pressed again opens the pause window.
			EngineHost.RunFrames(10);
			BackButtonChecker.instance.OnBackClick();
			LobbyStart.RunUntil(() => !_box.gameObject.activeInHierarchy);
			BackButtonChecker.instance.OnBackClick();
			GamePause _pause = LobbyStart.Find<GamePause>();
			Assert.Equal(0f, Time.timeScale);
			// It names the enemy deck by the mode, the tab and the stage.
			GamePauseDeckInfo _enemy = System.Array.Find(Object.FindObjectsOfType<GamePauseDeckInfo>(), _deck => _deck._battleTeamType == TeamType.TEAM_RED);
			Assert.Matches("^Growth Dungeon-Growth Dungeon-Growth Stage [1-7]$", LobbyStart.Text(_enemy._objectNameLabel));
			_pause.OnHomeButtonClick();
			LobbyStart.RunUntil(() => SceneManager.GetActiveScene().buildIndex == (int)LevelType.LT_LOBBY && !LoadingManager.IsNotChangeLevel(), 30f);
			Assert.Equal(2, _session.Requests("growthBattleStart").Count);
			Assert.Equal(1f, Time.timeScale);
		}
	}

	/// <summary>
	/// The growth mode with no plays left today and one recharge (overlay growthNoWins): its charge box's OK buys the plays
	/// for their jewels. The menu's event link, with no dungeon event running, shows its lock's caution.
	/// </summary>
	[Fact]
	public void GrowthPlaysBoughtFromTheChargeBox_AndTheEventLinksCaution()
	{
		using (Program.Session _session = LobbyStart.Start("growthNoWins"))
		{
			int _jewels = UserDataManager.UserData.GetJewelry();
			SpecialModeMenuButtonLink _event = OpenMode(SpecialModeType.SMT_GROWTH).transform.parent.GetComponentsInChildren<SpecialModeMenuButtonLink>(true).Single(_item => _item._type == SpecialModeType.SMT_EVENT);
			Assert.Equal("This content is not open yet.", LobbyStart.Text(_event._objectCautionButton));
			LobbyStart.RunUntil(() => Object.FindObjectOfType<SpecialModeWindow>() != null);
			LobbyStart.Find<SpecialModeWindow>().OnGrowthChargeClick();
			CurrencyUseMessageBox _box = FindObjectManager.instance.GetObject("CurrencyUseMessageBox").GetComponent<CurrencyUseMessageBox>();
			LobbyStart.RunUntil(() => _box.gameObject.activeInHierarchy);
			_box.OnOk();
			LobbyStart.RunUntil(() => UserDataManager.DailyData.GetGrowthModeWinLimitCount() == 5);
			Assert.Contains("\"mode_type\":\"9\"", Assert.Single(_session.Requests("chargeModePlayCount")));
			Assert.Equal(_jewels - 50, UserDataManager.UserData.GetJewelry());
			Assert.Equal(0, UserDataManager.DailyData.GetGrowthModeWinLimitReserveCount());
			Assert.Equal("Plays recharged. You now have 5 plays.", FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>()._labelMent.text);
		}
	}
}
