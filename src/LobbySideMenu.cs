/*
 * Holds button handlers for a lobby side menu; OnDeveloperBattle builds a simulation battle on
 * background map 1 with blue and red teams from SimulationData, starts it and loads level 7 with
 * that map's UI path.
 */
using UnityEngine;

/** @ingroup DGUI_CLASS
 * @class LobbySideMenu
 * @brief ì¢ì¸¡ ì¬ì´ë ë©ë´ ì¬ì²ì ì´ 
 * @~korean
 * ì¢ì¸¡ ì¬ì´ë ë©ë´
 */
public class LobbySideMenu : MonoBehaviour {
	/** ê´ë¦¬ì© UIMove @~*/
	public GameObject _objectUIMove;

	public int _mainCode;
	
	public int _subCode;
	
	public int _tutorialCode;
	
	public void OnDeveloperWorldWar() {
	}
	
	public void OnDeveloperBattle() {
		BattlePlayManager.SetBackgroundMapIndex(1);
		BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_SIMULATION, true);
		BattlePlayManager.SetPlayDataBySimulation(TeamType.TEAM_BLUE, SimulationData.GetSimulationBasicList(true));
		BattlePlayManager.SetPlayDataBySimulation(TeamType.TEAM_RED, SimulationData.GetSimulationBasicList(false));

		// Seeds the battle random generator with a value from 10000 to 200000.
		PlayRandomManager.CreateRandom(GameUtil.GetRandomRange(10000, 200000));
		BattlePlayManager.StartBattle();
		LoadingManager.LoadLevelAsync(7, BackgroundMapData.GetUiMapPath(BattlePlayManager.GetBackgroundMapIndex()));
	}

	public void Test() {
	}
}
