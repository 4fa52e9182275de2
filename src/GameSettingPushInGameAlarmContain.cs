/*
 * Re-initializes the notification item list on each enable, and saves notification settings on
 * disable unless LoadingManager.IsNotChangeLevel() returns true.
 */
using UnityEngine;

public class GameSettingPushInGameAlarmContain : MonoBehaviour {
	
	public GameObject _objectSettingButtonItemList;

	void OnEnable()
	{
		_objectSettingButtonItemList.SendMessage("Initialize");
	}
	
	void OnDisable()
	{
		if(LoadingManager.IsNotChangeLevel())
			return;
		GameSettingManager.SaveNotificationUserDataPrefs();
	}
}
