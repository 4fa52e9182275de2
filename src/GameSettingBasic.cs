/*
 * Holds the user's game settings as fifteen integer slots (on/off switches plus language and voice
 * choices) and three float volumes. Both are stored in PlayerPrefs as comma-separated strings
 * under keys that end with the settings version. The constructor fills in defaults. LoadData then
 * overwrites them slot by slot from the stored string and loads the volumes, while SaveData writes
 * the switches and then the volumes and flushes. The int setter updates a slot and then asks
 * GameSettingManager to save; the float setter pushes volumes to SoundManager and leaves saving to
 * the caller. Advertising options live in PlatformManager, not in the arrays.
 */
using UnityEngine;
using System.Globalization;
using System.Text;

public class GameSettingBasic
{
	/// <summary>
	/// Slots are addressed two ways: by GameSettingSwitchType's integer value (defaults, loading,
	/// IsSwitchOption) and by fixed numbers (the GameSettingType setter and getters). By those
	/// numbers, 1 is the effects switch, 2 BGM, 11 voice, 0 the language and 12 the voice type.
	/// </summary>
	int[] _onOffSettingValueArray = new int[15];
	/// <summary>
	/// Volume slots are 0 effects, 1 BGM and 2 voice, matching the float setter and the fallback in
	/// SoundLoadData; they are read back by the slider type's integer value.
	/// </summary>
	float[] _volumeSettingValueArray = new float[3];

	public GameSettingBasic()
	{
		if(_onOffSettingValueArray != null)
		{
			for(int i = 0, max = _onOffSettingValueArray.Length; i < max; ++i)
			{
				// Every slot gets its per-type default, so a fresh instance is usable before
				// LoadData runs.
				SetDefaultValue(i);
			}
		}

		if(_volumeSettingValueArray != null)
		{
			for(int i = 0, max = _volumeSettingValueArray.Length; i < max; ++i)
			{
				_volumeSettingValueArray[i] = 1f;
			}
		}
	}

	/// <summary>
	/// Picks one slot's default by casting its index to GameSettingSwitchType. Fullscreen, auto
	/// idle and saving mode start at 0, voice and language take the locale defaults, and every
	/// other slot starts at 1.
	/// </summary>
	void SetDefaultValue(int _type)
	{
		switch((GameSettingSwitchType)_type)
		{
		case GameSettingSwitchType.GGST_FULLSCREEN_RESOLUTION:
		_onOffSettingValueArray[_type] = 0;
		break;
		case GameSettingSwitchType.GGST_VOICE_LANGUAGE:
		_onOffSettingValueArray[_type] = AppLocaleData.Data.GetDefaultVoiceType();
		break;
		case GameSettingSwitchType.GGST_SELECT_LANGUAGE:
		_onOffSettingValueArray[_type] = AppLocaleData.Data.GetDefaultLanguegeType();
		break;
		
		case GameSettingSwitchType.GGST_AUTO_IDLEMODE:
		_onOffSettingValueArray[_type] = 0;
		break;
		case GameSettingSwitchType.GGST_SAVING_MODE:
		_onOffSettingValueArray[_type] = 0;
		break;

		
		default:
		_onOffSettingValueArray[_type] = 1;
		break;
		}
	}

	public void SaveData()
	{
		string _separator = ",";
		StringBuilder _valueBuilder = new StringBuilder();

		for(int i = 0, max = _onOffSettingValueArray.Length; i < max; ++i)
		{
			// Slots holding 1, 0, 1 are written as "1,0,1,"; LoadData drops the trailing empty
			// entry with RemoveEmptyEntries.
			_valueBuilder.Append(System.Convert.ToString(_onOffSettingValueArray[i])).Append(_separator);
		}
		
		// The key includes the settings version, so a different version reads a different key and
		// starts from defaults.
		PlayerPrefs.SetString("_userGameSetting_" + GameSettingManager.GetSettingVer().ToString(), _valueBuilder.ToString());

		GameUtil.Log("_userGameSetting_::SaveData :" + _valueBuilder.ToString());

		// SaveData does not flush on its own; PlayerPrefs.Save inside SoundSaveData commits both
		// strings.
		SoundSaveData();
	}
	
	public void SoundSaveData()
	{
		string _separator = ",";
		StringBuilder _valueBuilder = new StringBuilder();
		
		for(int i = 0, max = _volumeSettingValueArray.Length; i < max; ++i)
		{
			// Invariant culture writes 0.5 as "0.5" rather than "0,5", which would clash with the
			// comma separator.
			_valueBuilder.Append(System.Convert.ToString(_volumeSettingValueArray[i], CultureInfo.InvariantCulture)).Append(_separator);
		}
		
		PlayerPrefs.SetString("_userGameSoundSetting_" + GameSettingManager.GetSettingVer().ToString(), _valueBuilder.ToString());
		PlayerPrefs.Save();
		
		GameUtil.Log("_userGameSoundSetting_::SaveData :" + _valueBuilder.ToString());
	}

	public void LoadData()
	{
		string _dataStr = PlayerPrefs.GetString("_userGameSetting_" + GameSettingManager.GetSettingVer().ToString());
		// With nothing stored, the constructor defaults stay and the volume string is not loaded
		// either.
		if(_dataStr == null || _dataStr == string.Empty)
			return;
		
		string[] _arrStr = _dataStr.Split(new char[]{','}, System.StringSplitOptions.RemoveEmptyEntries);

		for(int i = 0, max = _onOffSettingValueArray.Length; i < max; ++i)
		{
			// A stored string with only 10 entries leaves slots 10 to 14 at their defaults.
			if(i >= _arrStr.Length)
			{
				SetDefaultValue(i);
			}
			else
			{
				// Convert.ToInt32 throws on a non-numeric entry, and nothing here catches it.
				_onOffSettingValueArray[i] = System.Convert.ToInt32(_arrStr[i]);

				switch((GameSettingSwitchType)i)
				{
				case GameSettingSwitchType.GGST_SELECT_LANGUAGE:
					// A saved language that AppLocaleData does not support is replaced by the
					// locale default.
					if(false == AppLocaleData.Data.IsAbleSupportLocale((LanguegeType)_onOffSettingValueArray[i]))
						SetDefaultValue(i);
					break;
				}
			}
		}

		GameUtil.Log("_userGameSetting_::LoadData :" + _dataStr);

		SoundLoadData();
	}

	void SoundLoadData()
	{
		string _dataStr = PlayerPrefs.GetString("_userGameSoundSetting_" + GameSettingManager.GetSettingVer().ToString());
		
		if(_dataStr == null || _dataStr == string.Empty)
		{
			// With no saved volumes, each volume is taken from its matching on/off sound switch,
			// so a switch of 1 gives full volume 1f and a switch of 0 gives 0f.
			_volumeSettingValueArray[0] = _onOffSettingValueArray[1];
			_volumeSettingValueArray[1] = _onOffSettingValueArray[2];
			_volumeSettingValueArray[2] = _onOffSettingValueArray[11];
			return;
		}
		
		// Empty entries are kept here: "0.5,1,0.8," splits into four entries, and only the first
		// three are read.
		string[] _arrStr = _dataStr.Split(new char[]{','});
		
		for(int i = 0, max = _volumeSettingValueArray.Length; i < max; ++i)
		{
			_volumeSettingValueArray[i] = System.Convert.ToSingle(_arrStr[i], CultureInfo.InvariantCulture);
		}

		GameUtil.Log("_userGameSoundSetting_::LoadData :" + _dataStr);
	}

	public void SetGameSettingInfoByType(GameSettingType _type, float _value)
	{
		switch(_type)
		{
		case GameSettingType.GST_SOUND_BGM:
			{
				if(SoundManager.instance != null)
				{
					SoundManager.instance.BGMVolumeControll(_value);
				}
				// Only stores the value and does not save; SaveData or SoundSaveData must run to
				// persist it. Types other than the three sounds are ignored.
				_volumeSettingValueArray[1] = _value;
			}
			break;
		case GameSettingType.GST_SOUND_EFFECTS:
			{
				if(SoundManager.instance != null)
					SoundManager.instance.EffectVolumeControll(_value);
				
				_volumeSettingValueArray[0] = _value;
			}
			break;
		case GameSettingType.GST_SOUND_VOICE:
			{
				if(SoundManager.instance != null)
					SoundManager.instance.VoiceVolumeControll(_value);
				
				_volumeSettingValueArray[2] = _value;
			}
			break;
		}
	}

	public void SetGameSettingInfoByType(GameSettingType _type, int _value)
	{
		GameUtil.Log("GameSettingType : " + _type + "Value : " + _value);

		
		switch(_type)
		{
		case GameSettingType.GST_QUEST_ALARM:
			_onOffSettingValueArray[3] = _value;
			break;
		case GameSettingType.GST_VIBRATION:
			_onOffSettingValueArray[4] = _value;
			break;
		case GameSettingType.GST_BOSS_DIRECTOR:
			_onOffSettingValueArray[5] = _value;
			break;
		case GameSettingType.GST_PUSH_MOVEMENT:
			_onOffSettingValueArray[6] = _value;
			break;
		case GameSettingType.GST_PUSH_ARENA:
			_onOffSettingValueArray[7] = _value;
			break;
		case GameSettingType.GST_SELECT_LANGUAGE:
			_onOffSettingValueArray[0] = _value;
			break;

		case GameSettingType.GST_PUSH_ROULETTE:
			_onOffSettingValueArray[8] = _value;
			break;
			
		case GameSettingType.GST_PUSH_ADVERTISE:
			// Advertising consent is stored in PlatformManager, not in the arrays; only a value of
			// 1 counts as agreed.
			PlatformManager.SetAdvertiseTerm(_value == 1);
			break;
			
		case GameSettingType.GST_PUSH_ADVERTISE_NIGHT:
			PlatformManager.SetAdvertiseNightTerm(_value == 1);
			break;

		case GameSettingType.GST_FULLSCREEN_RESOLUTION:
			_onOffSettingValueArray[9] = _value;
			break;

		case GameSettingType.GST_PUSH_TERRITORY:
			_onOffSettingValueArray[10] = _value;
			break;
			
		case GameSettingType.GST_VOICE_LANGUAGE:
			_onOffSettingValueArray[12] = _value;
			break;

		case GameSettingType.GST_AUTO_IDLEMODE:
			_onOffSettingValueArray[13] = _value;
			break;

		case GameSettingType.GST_SAVING_MODE:
			_onOffSettingValueArray[14] = _value;
			break;
		}

		// Runs for every type, including ones that no case matches.
		GameSettingManager.SaveUserDataPrefs();
	}

	public bool IsGameSettingStateByType(GameSettingType _type)
	{
		switch(_type)
		{
		case GameSettingType.GST_SOUND_BGM:
			// Only a stored 1 reads as on; any other number reads as off.
			return _onOffSettingValueArray[2] == 1;
		case GameSettingType.GST_SOUND_EFFECTS:
			return _onOffSettingValueArray[1] == 1;
		case GameSettingType.GST_QUEST_ALARM:
			return _onOffSettingValueArray[3] == 1;
		case GameSettingType.GST_VIBRATION:
			return _onOffSettingValueArray[4] == 1;
		case GameSettingType.GST_BOSS_DIRECTOR:
			return _onOffSettingValueArray[5] == 1;
		case GameSettingType.GST_PUSH_MOVEMENT:
			return _onOffSettingValueArray[6] == 1;
		case GameSettingType.GST_PUSH_ARENA:
			return _onOffSettingValueArray[7] == 1;
		case GameSettingType.GST_PUSH_ROULETTE:
			return _onOffSettingValueArray[8] == 1;
		case GameSettingType.GST_PUSH_ADVERTISE:
			return IsAdvertiseTerm();
		case GameSettingType.GST_PUSH_ADVERTISE_NIGHT:
			return IsAdvertiseNightTerm();
		case GameSettingType.GST_SELECT_LANGUAGE:
			// Language is a choice rather than a switch, so it always reports false.
			return false;
		case GameSettingType.GST_FULLSCREEN_RESOLUTION:
			return _onOffSettingValueArray[9] == 1;
		case GameSettingType.GST_PUSH_TERRITORY:
			return _onOffSettingValueArray[10] == 1;
		case GameSettingType.GST_SOUND_VOICE:
			return _onOffSettingValueArray[11] == 1;
		case GameSettingType.GST_AUTO_IDLEMODE:
			return _onOffSettingValueArray[13] == 1;
		case GameSettingType.GST_SAVING_MODE:
			return _onOffSettingValueArray[14] == 1;
		}
		
		return false;
	}

	public float GetGameSoundSettingVolumeByType(GameSettingSliderType _type)
	{
		if(_volumeSettingValueArray != null || _volumeSettingValueArray.Length == 3)
		{
			// The slider type's integer value indexes the volume array directly.
			return _volumeSettingValueArray[(int)_type];
		}
		else
		{
			return 1f;
		}
	}

	public LanguegeType GetLanguegeType()
	{
		// Going through the int setter also calls GameSettingManager.SaveUserDataPrefs, so the
		// corrected language gets saved.
		if(false == AppLocaleData.Data.IsAbleSupportLocale((LanguegeType)_onOffSettingValueArray[0]))
			SetGameSettingInfoByType(GameSettingType.GST_SELECT_LANGUAGE, AppLocaleData.Data.GetDefaultLanguegeType());


		return (LanguegeType)_onOffSettingValueArray[0];
	}

	public VoiceType GetVoiceType()
	{
		// Returned exactly as stored, with no support check like the one applied to the language.
		return (VoiceType)_onOffSettingValueArray[12];
	}

	public bool IsSwitchOption(GameSettingSwitchType _type)
	{
		switch(_type)
		{
		case GameSettingSwitchType.GGST_SOUND_EFFECTS:
		case GameSettingSwitchType.GGST_SOUND_BGM:
		case GameSettingSwitchType.GGST_QUEST_ALARM:
		case GameSettingSwitchType.GGST_VIBRATION:
		case GameSettingSwitchType.GGST_BOSS_DIRECTOR:
		case GameSettingSwitchType.GGST_PUSH_MOVEMENT:
		case GameSettingSwitchType.GGST_PUSH_ARENA:
		case GameSettingSwitchType.GGST_PUSH_ROULETTE:
		case GameSettingSwitchType.GGST_FULLSCREEN_RESOLUTION:
		case GameSettingSwitchType.GGST_PUSH_TERRITORY:
		case GameSettingSwitchType.GGST_SOUND_VOICE:
		case GameSettingSwitchType.GGST_AUTO_IDLEMODE:
		case GameSettingSwitchType.GGST_SAVING_MODE:
			// Listed types index the slot by their own integer value; voice language and any
			// unlisted type return false.
			return _onOffSettingValueArray[(int)_type] == 1;
		case GameSettingSwitchType.GGST_VOICE_LANGUAGE:
			return false;
		}

		return false;

		
	}

	public bool IsAdvertiseTerm()
	{
		// Read live from PlatformManager on each call rather than from a stored slot.
		return PlatformManager.IsAdvertiseTerm();
	}

	public bool IsAdvertiseNightTerm()
	{
		return PlatformManager.IsAdvertiseNightTerm();
	}
}
