/*
 * Cycles through a character's lobby voice clips, one per click. SetVoiceFile records the prefab
 * name and drops the cache. OnclickVoicePlay loads the CharacterVoiceBasic on first use, plays the
 * clip at the current index, then advances the index.
 */
using UnityEngine;

public class LobbyVoicePlayer : MonoBehaviour {
	
	private CharacterVoiceBasic _characterVoiceBasic = null;
	
	private int _voiceNumber = 0;

	private string _npcPrefabName			= "none";
	
	void SetVoiceFile( string _prefabName )
	{
		// Setting the same name again keeps the cached data and the play position.
		if( _npcPrefabName == _prefabName )
		{
			return;
		}
		
		_npcPrefabName = _prefabName;
		_characterVoiceBasic = null;
		_voiceNumber = 0;
		
	}
	
	public void OnclickVoicePlay()
	{
		if( _characterVoiceBasic == null )
		{
			_characterVoiceBasic = CharacterVoiceData.GetCharacterVoiceBasic( _npcPrefabName );
		}
		
		if( _characterVoiceBasic == null )
		{
			return;
		}
		
		if( _characterVoiceBasic._voiceFileNameList.Count == 0 )
		{
			return;
		}
		
		// Wraps around: with 3 clips the order is 0, 1, 2, 0.
		if( _voiceNumber >= _characterVoiceBasic._voiceFileNameList.Count )
		{
			_voiceNumber = 0;
		}
		
		string _voiceFileName = _characterVoiceBasic._voiceFileNameList[_voiceNumber];
		
		// A blank or "none" entry returns without advancing, so later clicks land on the same
		// entry again.
		if( string.IsNullOrEmpty( _voiceFileName ) || _voiceFileName == "none" )
		{
			return;
		}
		
		GameUtil.PlayAudio( SoundType.ST_VOICE, _voiceFileName );
		
		++_voiceNumber;
	}
}
