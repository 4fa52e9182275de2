using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The special modes from the lobby: a stage of the mode window, the ready screen's start, the battle in scene 7, its clear and what it applied.</summary>
public class SpecialModeTests : System.IDisposable
{
	public void Dispose()
	{
		EngineHost.frameStep = 1f / 30f;
	}

	[Fact]
	public void RuneStagePlaysToItsClearAndTheLobbyReopensTheRuneWindow()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _gold = UserDataManager.UserData.GetGold();
			LobbyStart.Find<UIMoveController>().SendMessage("SelectTarget", new UIMoveControllerBasic((int)UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_RUNE_LOBBY, 0));
			LobbyStart.RunUntil(() => Object.FindObjectsOfType<SpecialModeListItem>().Any(_item => _item._objectBattleButton.activeSelf));
			Object.FindObjectsOfType<SpecialModeListItem>().First(_item => _item._objectBattleButton.activeSelf).OnClickBattle();
			BattleReadyExtendWindow _ready = LobbyStart.AutoDeckOnReadyScreen();
			Assert.Equal(BattleModeType.BATTLE_MODE_RUNE_DUNGEON, (BattleModeType)BattlePlayManager.GetBattleModeType());
			_ready.OnMainButtonsByStartClick();
			LobbyStart.RunUntil(() => _session.Requests("runeBattleClear").Count > 0, 60f);
			LobbyStart.RunUntil(() => Object.FindObjectOfType<ResultWindow>() != null, 30f);
			EngineHost.RunFrames(30);
			LobbyStart.Find<ResultWindow>().OnClickOk();
			LobbyStart.RunUntil(() => SceneManager.GetActiveScene().buildIndex == (int)LevelType.LT_LOBBY && !LoadingManager.IsNotChangeLevel(), 30f);
			EngineHost.RunFrames(10);

			Assert.Contains("\"xml_index\":\"1\"", _session.Requests("runeBattleStart").Single());
			Assert.Contains("\"battle_result\":\"1\"", _session.Requests("runeBattleClear")[0]);
			Assert.Equal(_gold + 100, UserDataManager.UserData.GetGold());
			Assert.NotNull(EquipInvenManager.GetEquipInvenByIndex(900));
			// The stage's clear opens the next: the tab's highest playable stage moved from 1 to 2.
			Assert.True(SpecialModeManager.IsRuneStagePossibillty(new SpecialModeBattleBasic { _tabIndex = 0, _stageIndex = 2 }));
			Assert.True(LobbyStart.Find<SpecialModeWindow>().gameObject.activeInHierarchy);
		}
	}

	/// <summary>The growth mode from the lobby's mode menu: it opens on today's tab, whose stage alone is playable; a win takes one of the day's wins; the result's retry plays it again.</summary>
	[Fact]
	public void GrowthStageOfTodayPlaysToItsClearTakesADailyWinAndRetries()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _wins = UserDataManager.DailyData.GetGrowthModeWinLimitCount();
			Object.FindObjectsOfType<LobbyButtonTabLink>().Single(_button => _button.name == "SpecialModeButton").SendMessage("OnClick");
			SpecialModeMenuButtonLink _link = Object.FindObjectsOfType<SpecialModeMenuButtonLink>().Single(_item => _item._type == SpecialModeType.SMT_GROWTH);
			_link.OnClick();
			LobbyStart.RunUntil(() => Object.FindObjectsOfType<SpecialModeListItem>().Any(_item => _item._objectBattleButton.activeSelf));
			Assert.Equal(GlobalDateManager.GetTodayWeek(), SpecialModeManager.GetCurrentTabIndex());
			Assert.False(_link.transform.parent.gameObject.activeSelf);
			Object.FindObjectsOfType<SpecialModeListItem>().First(_item => _item._objectBattleButton.activeSelf).OnClickBattle();
			LobbyStart.AutoDeckOnReadyScreen().OnMainButtonsByStartClick();
			LobbyStart.RunUntil(() => _session.Requests("growthBattleClear").Count > 0, 60f);
			LobbyStart.RunUntil(() => Object.FindObjectOfType<ResultWindow>() != null, 30f);
			EngineHost.RunFrames(30);
			Assert.Contains("\"battle_result\":\"1\"", _session.Requests("growthBattleClear")[0]);
			Assert.Equal(_wins - 1, UserDataManager.DailyData.GetGrowthModeWinLimitCount());

			// The result's retry starts the same stage again.
			LobbyStart.Find<ResultWindow>().OnClickRetryStage();
			EngineHost.frameStep = 1f / 30f;
			LobbyStart.AutoDeckOnReadyScreen().OnMainButtonsByStartClick();
			LobbyStart.RunUntil(() => _session.Requests("growthBattleStart").Count == 2, 30f);
			Assert.Equal(1, BattlePlayManager.GetSpecialModeBattleBasic()._index);
		}
	}
}
