using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays background music, effects and voices by clip name and keeps their volumes. Only the
/// bookkeeping is done here: which clip each kind of sound is playing; no audio is output.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private static SoundManager s_instance = null;

	public static SoundManager instance
	{
		get
		{
			if (s_instance == null)
				s_instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
			return s_instance;
		}
	}

	/// <summary>
	/// Clip of the touch effect.
	/// </summary>
	public string _touch = "none";

	private Dictionary<SoundType, string> _currentClipNameMap = new Dictionary<SoundType, string>();

	private float _bgmVolume = 1.0f;
	private float _effectVolume = 1.0f;
	private float _voiceVolume = 1.0f;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		GameUtil.AddDontDestroyObject(gameObject);
	}

	void OnDestroy()
	{
		if (s_instance == this)
			s_instance = null;
	}

	/// <summary>
	/// An empty name or "none" plays nothing.
	/// </summary>
	public void PlayAudio(SoundType _type, string _name)
	{
		if (string.IsNullOrEmpty(_name) || _name == "none")
			return;

		_currentClipNameMap[_type] = _name;
	}

	public string GetCurrentAudioClipName(SoundType _type)
	{
		string _name;
		if (_currentClipNameMap.TryGetValue(_type, out _name))
			return _name;

		return string.Empty;
	}

	public void StopAudio()
	{
		_currentClipNameMap.Clear();
	}

	public void StopEffect()
	{
		_currentClipNameMap.Remove(SoundType.ST_EFFECT);
		_currentClipNameMap.Remove(SoundType.ST_EFFECTONEPLAY);
	}

	/// <summary>
	/// The reward sound for any goods received.
	/// </summary>
	public void PlayElementAcquireEffectSound(ElementType _type, int _code, int _count)
	{
		PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._rewardGet);
	}

	public void BGMVolumeControll(float _value)
	{
		_bgmVolume = _value;
	}

	public void EffectVolumeControll(float _value)
	{
		_effectVolume = _value;
	}

	public void VoiceVolumeControll(float _value)
	{
		_voiceVolume = _value;
	}
}
