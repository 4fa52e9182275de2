/*
 * Drives the mission screen's shared decoration for whichever mission category is selected: the
 * NPC illustration, the background sprite, the tutorial button and the achievement badge. It also
 * relays messages between the mission list and its sub-windows. SetWindow is private and is
 * reached by name through SendMessage. It stores the category and dispatches to a per-category
 * setup that reads mileage, achievement or week-boost data. The stored _currentCategory then gates
 * later callbacks, so OnCompleteMissionReward and OnMsgOk act only for the daily or achievement
 * categories.
 */
using UnityEngine;

public class MissionWindow : MonoBehaviour
{
	//--------------------------------------------------------
	public GameObject			_objectUiMoveController;
	public GameObject			_objectNpcPrefab;
	public GameObject			_objectBackground;
	public GameObject			_objectTutorialButton;
	public GameObject			_objectDailyMissionWindow;
	public GameObject			_objectWeekMissionWindow;
	public GameObject			_objectMissionButtonCount;
	public GameObject			_objectAchievement;

	//--------------------------------------------------------
	private int					_currentCategory;

	//--------------------------------------------------------
	private void OnDisable()
	{
		// Cleared whenever the window is hidden. OnCompleteMissionReward and OnMsgOk compare
		// against this value, so until SetWindow runs again they act only if 0 equals one of the
		// MissionTerm cases.
		_currentCategory = 0;
	}
	
	//--------------------------------------------------------
	private void SetWindow(int _category)
	{
		_currentCategory = _category;
		// The badge is hidden first for every category. Only SetAchievement shows it again,
		// through SetAchievementInfo, and only if a score row is found.
		_objectAchievement.SetActive(false);

		switch(_currentCategory)
		{
			case (int)MissionTerm.MISSION_TERM_DAILY:		SetDailyMission();			break;
			case (int)MissionTerm.MISSION_TERM_ACHIEVEVEMNT:SetAchievement();			break;
			case (int)MissionTerm.MISSION_TERM_WEEK:		SetWeekMission();			break;
			// An unknown value is only logged. The NPC, background and tutorial button from the
			// previous category stay as they were.
			default:										GameUtil.Log("Invaild MissionTerm : " + (MissionTerm)_currentCategory);				break;
		}
	}

	//--------------------------------------------------------
	private void SetDailyMission()
	{
		// The user's reward order selects the mileage row. If no row is found, the method logs and
		// returns before any UI change, so the previous NPC and background remain.
		MissionMileageDataBasic _mileageDataBasic = MissionMileageData.GetMissionMileageDataBasic(UserDataManager.UserData.DailyMissionRewardOrder);
		if(_mileageDataBasic == null) { GameUtil.Log("SetDailyMission - _mileageDataBasic Index : " + UserDataManager.UserData.DailyMissionRewardOrder); return; }
		
		_objectTutorialButton.SetActive(true);
		// Each category sends its own tutorial number to the button before the art is changed.
		_objectTutorialButton.SendMessage("SetTutorialNumber", 23);
		SetNpc(_mileageDataBasic._mainNpcPrefab);
		SetBackground(_mileageDataBasic._uiBackGround2);
		// The owner is sent before the data, so the daily sub-window already has its owner when it
		// builds from _mileageDataBasic.
		_objectDailyMissionWindow.SendMessage("SetOwnerWindow", gameObject);
		_objectDailyMissionWindow.SendMessage("SetWindow", _mileageDataBasic);
	}

	//--------------------------------------------------------
	private void SetAchievement()
	{
		_objectTutorialButton.SetActive(true);
		_objectTutorialButton.SendMessage("SetTutorialNumber", 24);
		// Achievement art comes from the list-level record, not from a row chosen by the user's
		// order.
		SetNpc(MissionMileageData.GetMissionMileageDataBasicList()._achievementNpc);
		SetBackground(MissionMileageData.GetMissionMileageDataBasicList()._achievementBackground);
		SetAchievementInfo();
	}

	//--------------------------------------------------------
	private void SetWeekMission()
	{
		//오늘을 기준으로 변경되는 주간 미션을 확인하기 때문에
		//이벤트 발생일은 항상 오늘을 기준으로 구함.
		_objectTutorialButton.SetActive(true);
		_objectTutorialButton.SendMessage("SetTutorialNumber", 81);

		// The row is looked up by the current week value. A null row returns after the tutorial
		// button is already shown, which leaves the old NPC and background in place.
		WeekBoostDataBasic _weekBoostDataBasic = WeekBoostData.GetWeekBoostDataBasicByHappenDay(WeekBoostData.CrrentWeek);
		if(_weekBoostDataBasic == null) { return; }
		SetNpc(_weekBoostDataBasic._dailyNPCPrefab);
		SetBackground(_weekBoostDataBasic._dailyuiBackGround);

		//해당 윈도우가 활성화 되어있을때 실시간이 아닌 주간이벤트의 변경으로 윈도우정보가 갱신되면 window에서 날짜 체크를 통해
		//다시 이벤트창을 열도록 함.
		if(_objectWeekMissionWindow.activeInHierarchy) { _objectWeekMissionWindow.SendMessage("SetWindow", _currentCategory); }
	}

	//--------------------------------------------------------
	private void SetNpc(string _npcName)
	{
		// An empty name or exactly "none" means no NPC change. The NPC that is currently shown is
		// left visible rather than hidden.
		if(string.IsNullOrEmpty(_npcName) || string.Compare(_npcName, "none") == 0) { return; }

		if(_objectNpcPrefab != null)
		{
			_objectNpcPrefab.SetActive(true);
			// The NPC object is activated, then given the illustration info and told to run its
			// activation, in that order.
			_objectNpcPrefab.SendMessage("SetNPC", new IllustrationNpcInfo(0.0f, _npcName, true, false));
			_objectNpcPrefab.SendMessage("OnProcessActive");
		}
	}

	//--------------------------------------------------------
	private void SetBackground(string _imagePath)
	{
		// Uses the same empty-or-"none" rule as SetNpc. Any other path goes to the background
		// unchanged.
		if(string.IsNullOrEmpty(_imagePath) || string.Compare(_imagePath, "none") == 0) { return; }
		_objectBackground.SendMessage("ChangeSpriteByPath", _imagePath);
	}

	//--------------------------------------------------------
	private void SelectTarget(UIMoveControllerBasic _basic)
	{
		// Relays a target built by the inventory's SetSelectTarget on to the move controller.
		_objectUiMoveController.SendMessage("SelectTarget", _basic);
	}

	//--------------------------------------------------------
	private void OnCompleteMissionReward()
	{
		// Daily refreshes the progress gauge and, if present, the mission button count.
		// Achievement recomputes the badge. Any other category does nothing here.
		if(_currentCategory == (int)MissionTerm.MISSION_TERM_DAILY)
		{
			_objectDailyMissionWindow.SendMessage("UpdateProgressGauge");
			if(_objectMissionButtonCount != null) { _objectMissionButtonCount.SendMessage("SetMissionButtonCount"); }
		}
		else if(_currentCategory == (int)MissionTerm.MISSION_TERM_ACHIEVEVEMNT)
		{
			SetAchievementInfo();
		}
	}

	//--------------------------------------------------------
	private void OnDailyMileageRewardRequest()
	{
		WebServerModule.instance.Request(new DailyMileageRewardRequest(gameObject));
	}
	
	//--------------------------------------------------------
	private void OnMsgOk()
	{
		// Only the daily category rebuilds. It re-reads DailyMissionRewardOrder, so the mileage
		// row shown follows the current order value.
		if(_currentCategory == (int)MissionTerm.MISSION_TERM_DAILY)
		{
			SetDailyMission();
		}
	}

	//--------------------------------------------------------
	private void SetAchievementInfo()
	{
		AchieveScoreBasic _basic = MissionData.GetAchievementScoreBasic(UserDataManager.UserData.GetAchievementScore());
		if(_basic != null && _objectAchievement != null)
		{
			_objectAchievement.SetActive(true);
			_objectAchievement.SendMessage("ChangeSpriteByPath", _basic._iconPath);
			// The "@" in local text 1927 is replaced with the raw score. For example, a score of
			// 350 puts "350" where "@" was.
			_objectAchievement.SendMessage("SetText", LocalTextData.GetLocalText(1927).Replace("@", UserDataManager.UserData.GetAchievementScore().ToString()));
		}
	}
}
