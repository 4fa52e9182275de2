using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// The challenge modes from the lobby: the challenge menu's mode links, each mode's window and
/// requests, its battle load and the clear reply applied.
/// </summary>
public class ChallengeTests : System.IDisposable
{
	public void Dispose()
	{
		EngineHost.frameStep = 1f / 30f;
	}

	/// <summary>The lobby's challenge button, then the mode link of that type in the menu it opens.</summary>
	static T OpenMode<T>() where T : Component
	{
		GameObject.Find("ChallengeButton").SendMessage("OnClick");
		LobbyStart.RunUntil(() => Object.FindObjectOfType<T>() != null);
		return LobbyStart.Find<T>();
	}

	/// <summary>Scene 7's ready window: once its first second (real time) has passed, the auto deck through its tip's OK, then start; the battle in longer frame steps until the clear request went (its reply follows).</summary>
	static void PlayBattle(Program.Session _session, string _clearEndpoint)
	{
		BattleReadyExtendWindow _ready = LobbyStart.AutoDeckOnReadyScreen();
		Assert.Equal(4, BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true));
		_ready.OnMainButtonsByStartClick();
		LobbyStart.RunUntil(() => _session.Requests(_clearEndpoint).Count > 0, 60f);
	}

	[Fact]
	public void WorldBoss_EntersFromTheMenu_ShowsTheBoss_AndPlaysItsBattleToTheClear()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			OpenMode<WorldBossModeButtonLink>().OnClickEnterWorldBoss();
			LobbyStart.RunUntil(() => _session.Requests("worldbossGroupList").Count > 0);
			Assert.Equal(40000, WorldBossManager.BossInfo.CurrentHealth);
			Assert.Equal(500, WorldBossManager.UserInfo.TotalPoint);

			WorldBossModeWindow _window = LobbyStart.Find<WorldBossModeWindow>();
			_window.OnClickBossTraining();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<WorldBossTrainingWindow>() != null);
			Assert.Equal(2000, WorldBossManager.BossLabInfoList[0].WorldTopPoint);
			_window.OnClickTopRanking();
			LobbyStart.RunUntil(() => WorldBossManager.GetWorldBossTopRankingDataList().Count == 2);
			_window.OnClickPointRefresh();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<WorldBossPointRefreshGridItem>() != null);
			System.Array.Find(Object.FindObjectsOfType<WorldBossPointRefreshGridItem>(), _row => _row._objectButton.activeSelf).OnClickRecive();
			LobbyStart.RunUntil(() => WorldBossManager.UserInfo.PointRewardCount == 1);

			int _points = WorldBossManager.UserInfo.TotalPoint;
			_window.OnClickBattleEnter();
			LobbyStart.RunUntil(() => _session.Requests("worldbossBattleEnter").Count == 1 && BattlePlayManager.GetBattleModeType() == (int)BattleModeType.BATTLE_MODE_WORLD_BOSS);
			PlayBattle(_session, "worldbossBattleClear");
			Assert.Single(_session.Requests("worldbossBattleStart"));
			LobbyStart.RunUntil(() => WorldBossManager.BossInfo.CurrentHealth == 39200);
			Assert.Equal(_points + 800, WorldBossManager.UserInfo.TotalPoint);
		}
	}

	[Fact]
	public void Escort_EntersFromTheMenu_ShowsTheMap_AndLoadsTheStageBattle()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			OpenMode<EscortMenuButtonLink>().OnClick();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<EscortMapManager>() != null);
			Assert.Single(_session.Requests("escortBattleData"));
			Assert.Equal(2, EscortBattleManager.GetProgressStage());

			LobbyStart.Find<EscortInformationWindow>().OnClickEscortBattleStart();
			LobbyStart.RunUntil(() => BattlePlayManager.GetBattleModeType() == (int)BattleModeType.BATTLE_MODE_ESCORT);
			PlayBattle(_session, "escortBattleClear");
			LobbyStart.RunUntil(() => EscortBattleManager.GetProgressStage() == 3);
			Assert.Equal(900, EscortBattleManager.GetTargetCurrentHealth());
		}
	}

	[Fact]
	public void DevilCastle_EntersFromTheMenu_ShowsFloorsAndAFriend_AndClearsTheFloor()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			OpenMode<DevilCastleModeButtonLink>().OnClickEnterCastle();
			LobbyStart.RunUntil(() => _session.Requests("selectCastleTopData").Count > 0 && Object.FindObjectOfType<DevilCastleGridItem>() != null);
			Assert.Single(_session.Requests("selectCastleList"));
			Assert.Equal(0, UserDataManager.UserData.DevilCastleClearStage);

			LobbyStart.Find<DevilCastleGridItem>().OnClickFriendList();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<DevilCastleFriendWindow>() != null);
			Assert.Single(FriendManager.GetFriendListByDevilCastleStage(0));

			LobbyStart.Find<DevilCastleRewardInfo>().OnClickEnterCastle();
			LobbyStart.RunUntil(() => BattlePlayManager.GetBattleModeType() == (int)BattleModeType.BATTLE_MODE_DEVIL_CASTLE);
			PlayBattle(_session, "castleStageClear");
			Assert.Single(_session.Requests("castleStageStart"));
			LobbyStart.RunUntil(() => UserDataManager.UserData.DevilCastleClearStage == 1);
			Assert.Equal(1500, DevilCastleManager.GetCastleInvenBasic(1)._castleClearScore);
		}
	}

	[Fact]
	public void PartyRaid_CreatesAPartyFromTheMenu_ShowsItsMembers_AndPlaysItsBattleToTheClear()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			OpenMode<PartyRaidModeButtonLink>().OnClickEnter();
			LobbyStart.RunUntil(() => PartyRaidManager.GetJoinablePartyInvenBasicList().Count == 1);

			LobbyStart.Find<PartyRaidPublicTabContain>().OnClickCreateParty();
			LobbyStart.Find<PartyRaidCreateWindow>().OnClickCreate();
			PartyRaidPartyInfoButtonContainer _buttons = null;
			LobbyStart.RunUntil(() => (_buttons = Object.FindObjectOfType<PartyRaidPartyInfoButtonContainer>()) != null && _buttons._objectBattleEnterButton.activeSelf);
			Assert.Equal(101u, PartyRaidManager.CurrentPartyIndex);
			Assert.Single(_session.Requests("selectPartyRaidUserDataList"));
			Assert.Equal(2, System.Array.FindAll(Object.FindObjectsOfType<PartyRaidMemberInfoItem>(), _item => _item._objectMemberInfo.activeSelf).Length);

			int _playCount = UserDataManager.DailyData.GetPartyRaidPlayCount();
			_buttons.OnClickBattleEnter();
			LobbyStart.RunUntil(() => BattlePlayManager.GetBattleModeType() == (int)BattleModeType.BATTLE_MODE_PARTY_RAID);
			Assert.Single(_session.Requests("partyRaidEnter"));
			PlayBattle(_session, "partyRaidBattleClear");
			Assert.Single(_session.Requests("partyRaidBattleStart"));
			// The progress sent is the share of the dungeon's health taken (0-100).
			Assert.InRange(int.Parse(new JSONObject(_session.Requests("partyRaidBattleClear")[0]).GetField("progress").str), 0, 100);
			LobbyStart.RunUntil(() => BattlePlayManager.GetPartyInvenBasic().ProgressRate == 40);
			Assert.Equal(_playCount - 1, UserDataManager.DailyData.GetPartyRaidPlayCount());
		}
	}
}
