/*
 * Builds the lobby for the current world boss. It sets the battle map index, turns on the tiled
 * map changer and sends it SetTiledMap. It then sends the complete or idle prefab name, depending
 * on mission completion, to the boss model object, and finally tells an active event trigger to
 * start entering.
 */
using UnityEngine;

public class WorldBossLobbyCreator : MonoBehaviour 
{
	public GameObject _objectBossPrefab = null;
	public GameObject _objectTiledMapChanger = null;

	private void SetWorldBossLobby(GameObject _objectEventTrigger)
	{
		WorldBossBasic _worldBossBasic 
			= WorldBossData.GetWorldBossBasic(WorldBossManager.BossInfo.BossCode);
		// An unknown boss code stops here, so no map, model or StartEnterProcess follows.
		if(_worldBossBasic == null) {
			return;
		}

		BattlePlayManager.SetBackgroundMapIndex(_worldBossBasic._battleMapIndex);
		_objectTiledMapChanger.SetActive(true);
		_objectTiledMapChanger.SendMessage("SetTiledMap");

		string _bossPrefabName = string.Empty;
		if(WorldBossManager.BossInfo.IsMissionComplete() == true) {
			_bossPrefabName = _worldBossBasic._completePrefab;
		} else {
			_bossPrefabName = _worldBossBasic._idlePrefab;
		}

		_objectBossPrefab.SendMessage("SetLobbyChar", _bossPrefabName);

		if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy == true) {
			_objectEventTrigger.SendMessage("StartEnterProcess");
		}
	}
}
