/*
 * Keeps one player's battle speed choice as an int and saves it to PlayerPrefs under a key ending
 * in the user index. It also maps the choice to a playback rate.
 */
using UnityEngine;

public class UserBattleSettingBasic 
{    
	int _battleSpeed;
    
	readonly string _saveKey = "_userBattleSetting2";

    public UserBattleSettingBasic()
    {
		_battleSpeed = 0;
    }
	
	public void SaveData()
	{
		string _regex = ",";

		string _data = string.Empty;
		
		// Each value is written with a trailing comma, so speed 1 is stored as "1,".
		_data += _battleSpeed.ToString() + _regex;
	
		PlayerPrefs.SetString(_saveKey + UserDataManager.UserData.GetUserIndex(), _data);
        
		PlayerPrefs.Save();
	}
	
	public void LoadData()
	{
		string _systemInfos = PlayerPrefs.GetString(_saveKey + UserDataManager.UserData.GetUserIndex());
		
		if (_systemInfos == null || _systemInfos == string.Empty)
			return;
		
		string[] _systemInfoArray = _systemInfos.Split(new char[1]{','});
		
		int _extractIndex = 0;
		
		// Splitting "1," gives ["1", ""], and only the first field is read.
		_battleSpeed = int.Parse(_systemInfoArray[_extractIndex++]);
	}
	
	public void SetBattleSpeed(GameSpeedValue _speedValue)
	{		
		_battleSpeed = (int)_speedValue;
		SaveData();
	}
	
	/// <summary>
	/// Unlike SetBattleSpeed, this changes the speed for the session without writing PlayerPrefs.
	/// </summary>
	public void SetFixedBattleSpeed(GameSpeedValue _speedValue)
	{		
		_battleSpeed = (int)_speedValue;
	}
	
	public int GetBattleSpeed()
	{
		return _battleSpeed;
	}
	
	public float GetBattleSpeedRate()
	{
		// Arena tournament mode runs at 2.2 whatever speed is stored.
		if(BattlePlayManager.IsArenaTournamentMode())
			return 2.2f;

		switch ((GameSpeedValue)GetBattleSpeed())
		{
			case GameSpeedValue.GSV_NORMAL:	return 1.5f;
			case GameSpeedValue.GSV_FAST:	return 2.2f;
			case GameSpeedValue.GSV_HALF:	return 1f;
		}

		return 1f;
	}
}
