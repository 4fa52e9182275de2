/*
 * Hosts the point-reward list. Each enable restarts the grid object and reinitializes it for the
 * current boss. A row's claim sends a server request, and when it completes the grid scrolls
 * again.
 */
using UnityEngine;

public class WorldBossPointRefreshWindow : MonoBehaviour 
{
	public GameObject _objectPanel;
	public GameObject _objectGrid;

	private void Awake()
	{
		// Turns the panel off and on so it always goes through an enable, even if it was already
		// active.
		if(_objectPanel.activeInHierarchy == true)
		{
			_objectPanel.SetActive(false);
		}

		_objectPanel.SetActive(true);
	}
	
	private void OnEnable()
	{
		// 중첩을 방지하기 위해 우선 껏다.
		if(_objectGrid.activeInHierarchy == true)
		{
			_objectGrid.SetActive(false);
		}
		
		_objectGrid.SetActive(true);
		_objectGrid.SendMessage("SetOwnerWindow", this.gameObject);

		_objectGrid.SendMessage("Initialize", WorldBossManager.BossInfo.BossCode);
	}

	private void OnReciveSelectReward(WorldBossPointRefreshBasic _basic)
	{
		if(_basic != null)
		{
			WebServerModule.instance.Request( new WorldBossPointRefreshReciveRequest(_basic._index, _basic._bossCode, OnCompleteRequest) );
		}
	}

	private void OnCompleteRequest()
	{
		_objectGrid.SendMessage("UpdateReposition");
	}
}
