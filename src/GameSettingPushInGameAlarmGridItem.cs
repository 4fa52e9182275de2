/*
 * One row of the notification settings list, filled by the list through the SetEventTrigger and
 * SetData messages. Each row shows a push toggle and an in-game alarm toggle, or a placeholder
 * where the stored value is NDVT_NOT_USE. A click switches the value in
 * GameSettingManager.NotificationSettingInfo and redraws that toggle. It then asks the list object
 * to recompute its "all" toggle, which also saves the settings.
 */
using UnityEngine;

public class GameSettingPushInGameAlarmGridItem : MonoBehaviour {
	
	public GameObject _objectContentsName;
	public GameObject _objectPushSettingButton;
	public GameObject _objectInGameAlarmSettingButton;
	public GameObject _objectDummyPush;
	public GameObject _objectDummyInGameAlarm;

	private GameObject _objectEventTrigger;
	private NotificationBasic _notificationBasic;
	
	public void OnClickPushSetting()
	{
		if (_notificationBasic == null)
			return;
		GameSettingManager.NotificationSettingInfo.SwitchPushValue(_notificationBasic._index);
		SetPushButton();
		// The list is told to recheck, which also saves, only while it is active in the hierarchy;
		// otherwise this method leaves the change unsaved.
		if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			_objectEventTrigger.SendMessage("AllCheckPush");
	}
	
	public void OnClickInGameAlarmSetting()
	{
		if (_notificationBasic == null)
			return;
		GameSettingManager.NotificationSettingInfo.SwitchInGameAlarmValue(_notificationBasic._index);
		SetInGameAlarmButton();
		if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			_objectEventTrigger.SendMessage("AllCheckInGameAlarm");
	}
	
	private void SetEventTrigger(GameObject _objectEventTrigger)
	{
		this._objectEventTrigger = _objectEventTrigger;
	}
	
	private void SetData(NotificationBasic _basic)
	{
		// A null basic returns early and leaves the row data shown before in place.
		if (_basic == null)
			return;
		_notificationBasic = _basic;
		_objectContentsName.SendMessage("SetText", _basic._contentsNameText);
		SetPushButton();
		SetInGameAlarmButton();
	}
	
	private void SetPushButton()
	{
		// Requires _notificationBasic to be set, which both callers ensure. An index missing from
		// the settings table reads as NDVT_NOT_USE, so the placeholder is shown.
		NotificationValueType currentValue =  (NotificationValueType)GameSettingManager.NotificationSettingInfo.GetPushValue(_notificationBasic._index);
		if (currentValue != NotificationValueType.NDVT_NOT_USE)
		{
			_objectDummyPush.SetActive(false);
			_objectPushSettingButton.SetActive(true);
			_objectPushSettingButton.SendMessage("SetButton", ((currentValue == NotificationValueType.NDVT_ON) ? true : false));
		}
		else
		{
			_objectDummyPush.SetActive(true);
			_objectPushSettingButton.SetActive(false);
		}
	}
	
	private void SetInGameAlarmButton()
	{
		NotificationValueType currentValue =  (NotificationValueType)GameSettingManager.NotificationSettingInfo.GetInGameAlarmValue(_notificationBasic._index);
		if (currentValue != NotificationValueType.NDVT_NOT_USE)
		{
			_objectDummyInGameAlarm.SetActive(false);
			_objectInGameAlarmSettingButton.SetActive(true);
			_objectInGameAlarmSettingButton.SendMessage("SetButton", ((currentValue == NotificationValueType.NDVT_ON) ? true : false));
		}
		else
		{
			_objectDummyInGameAlarm.SetActive(true);
			_objectInGameAlarmSettingButton.SetActive(false);
		}
	}
}
