using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>A campaign stage from the lobby: the stage's tap, the ready screen's start, the battle in scene 7, the result and back; a repeat battle; a background battle.</summary>
public class CampaignTests : System.IDisposable
{
	public void Dispose()
	{
		EngineHost.frameStep = 1f / 30f;
	}

	/// <summary>From the lobby to the ready screen of stage 1, its auto deck (through the tip's OK) placed.</summary>
	static BattleReadyExtendWindow ReadyWithAutoDeck()
	{
		LobbyStart.Find<UIMoveController>().SendMessage("SelectTarget", new UIMoveControllerBasic((int)UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_LOBBY, 10));
		LobbyStart.RunUntil(() => Object.FindObjectOfType<CampaignContain>() != null);
		EngineHost.RunFrames(10);
		LobbyStart.Find<CampaignContain>().OnStageBattleClick();
		BattleReadyExtendWindow _ready = LobbyStart.AutoDeckOnReadyScreen();
		Assert.Equal(4, BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true));
		return _ready;
	}

	[Fact]
	public void CampaignStagePlaysToItsResultAndBackToTheLobby()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			ReadyWithAutoDeck().OnMainButtonsByStartClick();
			LobbyStart.RunUntil(() => _session.Requests("userCampaignStageClear").Count > 0, 60f);
			LobbyStart.RunUntil(() => Object.FindObjectOfType<ResultWindow>() != null, 30f);
			EngineHost.RunFrames(30);
			LobbyStart.Find<ResultWindow>().OnClickOk();
			LobbyStart.RunUntil(() => SceneManager.GetActiveScene().buildIndex == (int)LevelType.LT_LOBBY && !LoadingManager.IsNotChangeLevel(), 30f);

			Assert.Single(_session.Requests("userCampaignStageStart"));
			Assert.Contains("\"battle_result\":\"1\"", _session.Requests("userCampaignStageClear")[0]);
			Assert.Equal(1, UserCampaignManager.GetLastPlayStageNumber(0));
			Assert.Equal(3, UserCampaignManager.GetStageClearStar(0, 0, 1));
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
			// The rune stage's repeat button (SpecialModeItemList.BattleRepeatSetting) opens the window by its stage.
			FindObjectManager.instance.OpenBackgroundBattleWindowByBasic(SpecialModeData.GetBattleBasicByTypeAndIndex(SpecialModeType.SMT_RUNE, 1), null);
			BackgroundBattleWindow _window = LobbyStart.Find<BackgroundBattleWindow>();
			_window.RequestBackgroundBattleStart();
			_window.SendMessage("OnMsgOk");
			LobbyStart.RunUntil(() => _session.Requests("backgroundBattleCancel").Count > 0, 20f);
			EngineHost.RunFrames(5);

			Assert.Contains("\"repeat_battle_count\":\"2\"", _session.Requests("backgroundBattleStart")[0]);
			Assert.Equal(2, _session.Requests("backgroundBattleTermResult").Count);
			Assert.Equal(_gold + 200, UserDataManager.UserData.GetGold());
			Assert.Equal(90, UserDataManager.UserData.GetMovement());
			Assert.Equal(BackgroundBattleEndType.BBET_COMPLETE_COUNT, BackgroundBattleManager.Instance.GetBackgroundBattleRepeatDataByMode((int)BattleModeType.BATTLE_MODE_RUNE_DUNGEON).GetEndType());
		}
	}
}
