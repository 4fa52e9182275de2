/*
 * Runs the world boss training window. Each time it is enabled, it preselects the last trained
 * boss and re-initializes the boss grid with this window as owner. The grid reports new picks
 * through SelectBoss. OnClickTraining saves the pick, sets up and starts a training battle, fades
 * out, and loads the battle view scene.
 */
using UnityEngine;

public class WorldBossTrainingWindow : MonoBehaviour {

	public GameObject _objectPanel;
	public GameObject _objectGrid;

	private WorldBossBasic _worldBossBasic;

	private void Awake() {

		// Switching an active panel off before on makes its components run their disable and
		// enable steps; the panel always ends active.
		if(_objectPanel.activeInHierarchy) {
			_objectPanel.SetActive(false);
		}

		_objectPanel.SetActive(true);

	}

	private void OnEnable() {

		// The same off-then-on cycle for the grid, so its components' enable steps run again
		// before it gets its owner and Initialize.
		if(_objectGrid.activeInHierarchy) {
			_objectGrid.SetActive(false);
		}

		_worldBossBasic = null;

		int lastSelectBossCode = WorldBossData.GetLastTrainingBossCode();
		// Only 0 falls back to boss code 1 here.
		if(lastSelectBossCode == 0) {
			lastSelectBossCode = 1;
		}

		_worldBossBasic = WorldBossData.GetWorldBossBasic(lastSelectBossCode);

		_objectGrid.SetActive(true);
		_objectGrid.SendMessage("SetOwnerWindow", gameObject);
		_objectGrid.SendMessage("Initialize");
	}

	private void SelectBoss(WorldBossBasic _basic) {
		_worldBossBasic = _basic;
	}

	public void OnClickTraining() {
	
		// With no boss picked, a message box is shown and no battle starts.
		if(_worldBossBasic == null) {
			
			if(FindObjectManager.instance) {
				FindObjectManager.instance.SetMessageBox(
					new MessageBoxData(LocalTextData.GetLocalText(6823), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, 
					                   string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			
			return;
		}

		// Saved first, so the next opening preselects this boss.
		WorldBossData.SavelastTrainingBossCode(_worldBossBasic._bossCode);

		BattlePlayManager.SetBackgroundMapIndex(_worldBossBasic._battleMapIndex);
		BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_WORLD_BOSS_TRAINNING, true);
		BattlePlayManager.SetPlayDataByWorldBossMode(_worldBossBasic);
		BattlePlayManager.StartBattle();

		// The battle scene loads only from the fade's completion callback.
		BlackScene.instance.SetFadeIn(LoadBattleViewScene);
	}

	private void LoadBattleViewScene() {
		GameUtil.Log(" LoadBattleViewScene LevelType.LT_BATTLE_VIEW ");
		LoadingManager.LoadLevelAsync( LevelType.LT_BATTLE_VIEW, 
		                              BackgroundMapData.GetUiMapPath(BattlePlayManager.GetBackgroundMapIndex()) );
	}
}
