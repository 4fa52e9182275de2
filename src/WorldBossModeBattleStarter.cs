/*
 * Starts a world boss battle from a boss table row, in either the normal world boss mode or the
 * training mode. Both paths set the map, mode and play data on BattlePlayManager and start the
 * battle. They then fade in and load scene 7, using the UI path of the map index read back from
 * BattlePlayManager.
 */
using UnityEngine;

public class WorldBossModeBattleStarter : MonoBehaviour
{
	private void SetBattleReady(WorldBossBasic _worldBossBasic)
	{
		// A null row returns before any battle state is set.
		if(_worldBossBasic == null)
			return;

		BattlePlayManager.SetBackgroundMapIndex(_worldBossBasic._battleMapIndex);
		BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_WORLD_BOSS, true);
		BattlePlayManager.SetPlayDataByWorldBossMode(_worldBossBasic);
		BattlePlayManager.StartBattle();

		BlackScene.instance.SetFadeIn(LoadBattleViewScene);
	}

	private void SetBattleReadyByTraining(WorldBossBasic _worldBossBasic)
	{
		if(_worldBossBasic == null)
			return;

		BattlePlayManager.SetBackgroundMapIndex(_worldBossBasic._battleMapIndex);
		BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_WORLD_BOSS_TRAINNING, true);
		BattlePlayManager.SetPlayDataByWorldBossMode(_worldBossBasic);
		BattlePlayManager.StartBattle();

		BlackScene.instance.SetFadeIn(LoadBattleViewScene);
	}

	private void LoadBattleViewScene()
	{
		LoadingManager.LoadLevelAsync(7, BackgroundMapData.GetUiMapPath(BattlePlayManager.GetBackgroundMapIndex()));
	}
}
