/*
 * Drives the scrolling notification settings list. Awake builds a fixed pool of row objects and
 * hooks up UIWrapContent, which calls OnInitializeItem to bind each visible row to a
 * NotificationBasic by index. The two "all" toggles force every entry's push or in-game alarm
 * value to one state, then recompute the toggle from the data, save and redraw the rows. Rows call
 * AllCheckPush and AllCheckInGameAlarm back through SendMessage after a single change.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameSettingPushInGameAlarmItemList : MonoBehaviour {
	
	public GameObject _objectPanel;
	public GameObject _objectAllPushButton;
	public GameObject _objectAllInGameAlarmButton;
	private UIPanel _uiPanel;
	private UIWrapContent _uiWrapContent;
	/// <summary>
	/// Pool size: only this many row objects exist, and UIWrapContent reuses them however long the
	/// list is.
	/// </summary>
	private int _maxGridItem = 5;
	private int _maxItemCount = 0;
	private bool _isAllPushFlag = false;
	private bool _isAllInGameAlarmFlag = false;
	
	private List<NotificationBasic> _notificationBasicList;
	
	public void OnClickAllPushSetting()
	{
		// The flag flips first and picks the forced value: true writes NDVT_ON to every entry,
		// false writes NDVT_OFF. SwitchPushValue leaves entries marked NDVT_NOT_USE unchanged.
		_isAllPushFlag = !_isAllPushFlag;
		for(int i=0, max=_notificationBasicList.Count; i<max; ++i)
		{
			GameSettingManager.NotificationSettingInfo.SwitchPushValue(_notificationBasicList[i]._index, (_isAllPushFlag == false) ? (int)NotificationValueType.NDVT_OFF : (int)NotificationValueType.NDVT_ON);
		}
		AllCheckPush();
		_uiWrapContent.UpdateAllItem();
	}
	
	public void OnClickAllInGameAlarmSetting()
	{
		_isAllInGameAlarmFlag = !_isAllInGameAlarmFlag;
		for(int i=0, max=_notificationBasicList.Count; i<max; ++i)
		{
			GameSettingManager.NotificationSettingInfo.SwitchInGameAlarmValue(_notificationBasicList[i]._index, (_isAllInGameAlarmFlag == false) ? (int)NotificationValueType.NDVT_OFF : (int)NotificationValueType.NDVT_ON);
		}
		AllCheckInGameAlarm();
		_uiWrapContent.UpdateAllItem();
	}
	
	private void AllCheckPush()
	{
		// Recomputed from the data rather than kept from the click, so the toggle reads on only
		// when no entry is NDVT_OFF.
		_isAllPushFlag = GameSettingManager.NotificationSettingInfo.IsPushOnAllCheck();
		_objectAllPushButton.SendMessage("SetButton", _isAllPushFlag);
		GameSettingManager.SaveNotificationUserDataPrefs();
	}
	
	private void AllCheckInGameAlarm()
	{
		_isAllInGameAlarmFlag = GameSettingManager.NotificationSettingInfo.IsInGameAlarmOnAllCheck();
		_objectAllInGameAlarmButton.SendMessage("SetButton", _isAllInGameAlarmFlag);
		GameSettingManager.SaveNotificationUserDataPrefs();
	}

	void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		Transform thisTransform = transform;
		for (int i=0; i<_maxGridItem; ++i)
		{
			GameObject newTownItemObject = Instantiate(Resources.Load("Prefabs/GameSettingGUI/GameSettingPushInGameAlarmGridItem", typeof(GameObject)) as GameObject
			                                           , Vector3.zero, Quaternion.identity) as GameObject;
			var newTownItemObjectTransform = newTownItemObject.transform;
			newTownItemObjectTransform.parent = thisTransform;
			newTownItemObjectTransform.localScale = Vector3.one;
			newTownItemObjectTransform.localPosition = Vector3.zero;
		}
		Initialize();
	}
	
	void OnEnable()
	{
		_isAllPushFlag = GameSettingManager.NotificationSettingInfo.IsPushOnAllCheck();
		_isAllInGameAlarmFlag = GameSettingManager.NotificationSettingInfo.IsInGameAlarmOnAllCheck();
		_objectAllPushButton.SendMessage("SetButton", _isAllPushFlag);
		_objectAllInGameAlarmButton.SendMessage("SetButton", _isAllInGameAlarmFlag);
	}
	
	private void Initialize()
	{
		_notificationBasicList = NotificationData.GetNotificationBasicItemList();
		if(_notificationBasicList == null)
			return;
		_maxItemCount = _notificationBasicList.Count;
		gameObject.SendMessage("ResetChildPositions");
		if (_uiWrapContent != null)
		{
			// Real indices run from 0 down to -(count-1); with 12 entries minIndex is -11.
			_uiWrapContent.minIndex = -(_maxItemCount - 1);
			_uiWrapContent.maxIndex = 0;
			if(_objectPanel != null)
				_objectPanel.SendMessage("Init");
		}
	}

	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if(gameObject.activeInHierarchy == false)
			return;
		// Negative real indices map to list positions by absolute value, so -7 binds entry 7;
		// pooled rows past the end are hidden.
		int currentIndex = Mathf.Abs(_realIndex);
		if (currentIndex < _maxItemCount)
		{
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetEventTrigger", gameObject);
			_objectGrid.SendMessage("SetData", _notificationBasicList[currentIndex]);
		}
		else
		{
			_objectGrid.SetActive(false);
		}
	}
}
