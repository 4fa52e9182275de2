using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>A campaign stage from the lobby: the stage's tap, the ready screen's start, the battle in scene 7, the result and back.</summary>
public class CampaignTests
{
	[Fact]
	public void CampaignStagePlaysToItsResultAndBackToTheLobby()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			LobbyStart.Find<UIMoveController>().SendMessage("SelectTarget", new UIMoveControllerBasic((int)UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_LOBBY, 10));
			LobbyStart.RunUntil(() => Object.FindObjectOfType<CampaignContain>() != null);
			EngineHost.RunFrames(10);
			LobbyStart.Find<CampaignContain>().OnStageBattleClick();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<BattleReadyExtendWindow>() != null, 30f);
			EngineHost.RunFrames(30);
			BattleReadyExtendWindow _ready = LobbyStart.Find<BattleReadyExtendWindow>();
			_ready.OnAutoDeckBatch();
			System.DateTime _opened = System.DateTime.Now;
			LobbyStart.RunUntil(() => (System.DateTime.Now - _opened).TotalSeconds > _ready._customDeckChangeLimitSeconds);
			_ready.SendMessage("OnAcceptAutoDeckBatch");
			LobbyStart.Find<BattleReadyExtendWindow>().OnMainButtonsByStartClick();
			LobbyStart.RunUntil(() => _session.Requests("userCampaignStageClear").Count > 0, 120f);
			LobbyStart.RunUntil(() => Object.FindObjectOfType<ResultWindow>() != null, 30f);
			EngineHost.RunFrames(30);
			LobbyStart.Find<ResultWindow>().OnClickOk();
			LobbyStart.RunUntil(() => SceneManager.GetActiveScene().buildIndex == (int)LevelType.LT_LOBBY && !LoadingManager.IsNotChangeLevel(), 30f);

			Assert.Single(_session.Requests("userCampaignStageStart"));
			Assert.Equal(1, UserCampaignManager.GetLastPlayStageNumber(0));
			Assert.Equal(3, UserCampaignManager.GetStageClearStar(0, 0, 1));
		}
	}
}
