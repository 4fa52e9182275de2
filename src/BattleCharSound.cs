/*
 * Plays a character's one-shot effect sounds. SetBattleCharData caches the character and the
 * skill, and for characters marked for sound preload it loads seven clips from the effect sound
 * bundle. Each play method needs _charBasic to be non-null. Each one routes through
 * PlaySoundEffect, which skips empty names and "none". Other components also call PlaySoundEffect
 * by message.
 */
using UnityEngine;

public class BattleCharSound : MonoBehaviour 
{
	private CharBasic			_charBasic;
	private SkillBasic			_skillBasic;
	private BattleCharData		_battleCharData;

	void SetBattleCharData(BattleCharData _data) 
	{
		_battleCharData = _data;
		_charBasic = _battleCharData.GetChar ();
		_skillBasic = _battleCharData.GetSkill ();

		// These early returns leave the fields already assigned; only preloading is skipped, and a
		// null _charBasic later silences the play methods.
		if(_charBasic == null)
			return;			
		if(_skillBasic == null)
			return;			
		// Without a SoundManager instance, nothing is preloaded.
		if(SoundManager.instance == null)
			return;			

		if (PreLoadData.IsSoundPreLoadChar (_charBasic.GetUniqueCode ())) {
			ResourceManager.PreLoadAudio (BundleType.Effect_Sound, _battleCharData.GetCharDesignBasic ()._dodgeSound);
			ResourceManager.PreLoadAudio (BundleType.Effect_Sound, _battleCharData.GetCharDesignBasic ()._escapeSound);
			ResourceManager.PreLoadAudio (BundleType.Effect_Sound, _battleCharData.GetCharDesignBasic ()._dieSound);
			ResourceManager.PreLoadAudio (BundleType.Effect_Sound, _battleCharData.GetSkillDesignBasic ()._actionSound1);
			ResourceManager.PreLoadAudio (BundleType.Effect_Sound, _battleCharData.GetSkillDesignBasic ()._actionSound2);
			ResourceManager.PreLoadAudio (BundleType.Effect_Sound, _battleCharData.GetSkillDesignBasic ()._actionSound3);
			ResourceManager.PreLoadAudio (BundleType.Effect_Sound, _battleCharData.GetSkillDesignBasic ()._targetSound1);
		}
	}

	void SetDodge()
	{
		if(_charBasic == null)
			return;

		PlaySoundEffect(_battleCharData.GetCharDesignBasic()._dodgeSound);
	}

	void PlayDieSound()
	{
		if(_charBasic == null)
			return;
		
		PlaySoundEffect(_battleCharData.GetCharDesignBasic()._dieSound);
	}

	void PlayEscapeSound()
	{
		if(_charBasic == null)
			return;
		
		PlaySoundEffect(_battleCharData.GetCharDesignBasic()._escapeSound);
	}

	void PlaySoundEffect(string _sound)
	{
		if(string.IsNullOrEmpty(_sound) || _sound == "none")
			return;
		
		GameUtil.PlayAudio(SoundType.ST_EFFECTONEPLAY, _sound);
	}
}
