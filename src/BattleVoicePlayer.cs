/*
 * Plays one character voice clip through GameUtil.PlayAudio, chosen by an NPC prefab name looked
 * up in CharacterVoiceData. AutoStartVoiceBattlePlay picks either the battle-result line or the
 * matching line, depending on the type stored by SetBattleVoicePlayerType, and falls back to a
 * random clip. AutoStartVoicePlay plays the looked-up name directly. In both paths the string
 * "none" marks an absent clip.
 */
using UnityEngine;

public class BattleVoicePlayer : MonoBehaviour
{
	private BattleVoicePlayerType _battleVoicePlayerType;
	private string _none = "none";

	void SetBattleVoicePlayerType( BattleVoicePlayerType _battleVoicePlayerType )
	{
		this._battleVoicePlayerType = _battleVoicePlayerType;
	}

	void AutoStartVoiceBattlePlay( string _npcPrefabName )
	{
		CharacterVoiceBasic _charcterVoiceBasic = CharacterVoiceData.GetCharacterVoiceBasic( _npcPrefabName );

		if( _charcterVoiceBasic == null )
		{
			return;
		}

		string _battleVoice = _charcterVoiceBasic._battleResult;

		// Until SetBattleVoicePlayerType runs, the field holds the enum's default value, so set
		// the type before playing.
		if( _battleVoicePlayerType == BattleVoicePlayerType.BVPT_MATCHING )
		{
			_battleVoice = _charcterVoiceBasic._matching;
		}

		// An empty or "none" entry falls back to a random clip. That random name is skipped only
		// when it equals "none".
		if( string.IsNullOrEmpty( _battleVoice ) || _battleVoice == _none )
		{
			string _randomVoic = _charcterVoiceBasic.GetRandVoiceFileName();

			if( _randomVoic != _none )
			{
				GameUtil.PlayAudio( SoundType.ST_VOICE, _randomVoic );
			}
		}
		else
		{
			GameUtil.PlayAudio( SoundType.ST_VOICE, _battleVoice );
		}
	}

	void AutoStartVoicePlay( string _npcPrefabName )
	{
		string _voiceFileName = CharacterVoiceData.GetVoiceFileNameList( _npcPrefabName );

		if( string.IsNullOrEmpty( _voiceFileName ) || _voiceFileName == _none )
		{
			return;
		}

		GameUtil.PlayAudio( SoundType.ST_VOICE, _voiceFileName);
	}
}
