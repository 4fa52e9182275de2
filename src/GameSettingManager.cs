using UnityEngine;

//==========================================================================
//! @brief   게임설정 매니저
//! @date    2014.09.19
//==========================================================================
public static class GameSettingManager {
	private static GameSettingBasic _gameSettingBasic = new GameSettingBasic();
	public static  GameSettingBasic GameSettingData		{ get { return _gameSettingBasic; } }
	
	private static int _settingVer = 6;	// 세팅정보 종류가 변경되면 버전이 변경돼야됨. ^^
	// 세팅정보에 타입을 추가면 버전을 올려줘야됨.
	
	public static int GetSettingVer() { return _settingVer; }

	private static bool IsGameSettingVerLoad() {
		int ver = PlayerPrefs.GetInt ("_userGameSettingVer");

		if (ver == _settingVer) {
			return true;
		}

		return false;
	}
	
	//------------------------------------------------------------------------------
	//! @brief   세팅정보를 불러온다
	//! @date    2014.09.19
	//------------------------------------------------------------------------------
	public static void LoadPlayerPrefs() {
		if (IsGameSettingVerLoad()) {
			_gameSettingBasic.LoadData();
		}
		else {
			SaveUserDataPrefs();
		}
	}
	
	//------------------------------------------------------------------------------
	//! @brief   세팅정보를 로컬에 저장
	//! @date    2014.09.19
	//------------------------------------------------------------------------------
	public static void SaveUserDataPrefs() {
		_gameSettingBasic.SaveData ();
		PlayerPrefs.SetInt("_userGameSettingVer", _settingVer);
		PlayerPrefs.Save();
	}
	
	//------------------------------------------------------------------------------
	//! @brief   진동
	//! @date    2014.10.31
	//------------------------------------------------------------------------------
	public static void DiviceVibration() {
		if (_gameSettingBasic.IsSwitchOption(GameSettingSwitchType.GGST_VIBRATION)) {
			#if UNITY_ANDROID || UNITY_IPHONE
			Handheld.Vibrate();
			#endif
		}
    }



	//////////////////////////////////////////////////////////////////////////////////
	//////////////////////////////////////////////////////////////////////////////////
	//알림설정 정보 넣는곳
	static NotificationSettingInfo _notificationSettingInfo = new NotificationSettingInfo();
	public static NotificationSettingInfo NotificationSettingInfo { get { return _notificationSettingInfo; } }
	
	//------------------------------------------------------------------------------
	//! @brief   저장된 알림설정 버전 채크
	//! @date    2014.09.19
	//------------------------------------------------------------------------------
	private static bool IsNotificationSettingVerLoad() {
		int ver = PlayerPrefs.GetInt ("_userNotificationSettingVer");
		
		if (ver == NotificationData.GetNotificationSettingVersion()) {
			return true;
		}
		
		return false;
	}
	
	//------------------------------------------------------------------------------
	//! @brief   알림설정정보를 불러온다
	//! @date    2020.04.23
	//------------------------------------------------------------------------------
	public static void LoadNotificationUserDataPrefs() {
		if (IsNotificationSettingVerLoad()) {
			_notificationSettingInfo.LoadData();
		}
		else { 	//로딩된 버전이 다르다면 
			_notificationSettingInfo.SetDefaultValue();
			SaveNotificationUserDataPrefs();
		}
	}
	
	//------------------------------------------------------------------------------
	//! @brief   알림설정 세팅정보를 로컬에 저장
	//! @date    2020.04.23
	//------------------------------------------------------------------------------
	public static void SaveNotificationUserDataPrefs() {
		_notificationSettingInfo.SaveData ();
		PlayerPrefs.SetInt ("_userNotificationSettingVer", NotificationData.GetNotificationSettingVersion());
		PlayerPrefs.Save();
	}
	



}
