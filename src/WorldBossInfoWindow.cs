/*
 * Boss info window: Awake registers it with the grid as owner so the grid can send SetInfo back
 * when another boss is picked. Each enable re-initializes the grid, shows the current boss's
 * description and background, and resets the text panel.
 */
using UnityEngine;

public class WorldBossInfoWindow : MonoBehaviour 
{
	public GameObject _objectGrid = null;
	public GameObject _objectTextPanel = null;
	public GameObject _objectInfo = null;
	public GameObject _objectBackground = null;

	private void Awake()
	{
		_objectGrid.SendMessage("SetOwnerWindow", gameObject);
	}

	private void OnEnable()
	{
		_objectGrid.SendMessage("Initialize");

		SetInfo(WorldBossData.GetWorldBossBasic(WorldBossManager.BossInfo.BossCode));

		if(_objectTextPanel != null) {
			_objectTextPanel.SendMessage("Init");
		}
	}

	private void SetInfo(WorldBossBasic _worldBossBasic)
	{
		// A null boss leaves the previous text and image in place.
		if(_worldBossBasic == null) {
			return;
		}

		_objectInfo.SendMessage("SetText", _worldBossBasic._infoDescText);
		_objectBackground.SendMessage("ChangeSpriteByPath", _worldBossBasic._infoImagePath);
	}
}
