/*
 * PlaySound starts a coroutine that plays the named effect sound after _startSeconds, then replays
 * it every _loopSeconds until the object is disabled. A loop interval of zero plays the sound
 * once.
 */
using UnityEngine;
using System.Collections;

public class AnimationSoundPlayer : MonoBehaviour 
{
	public float _startSeconds = 0.0f;
	public float _loopSeconds = 0.0f;
	public string _soundName = string.Empty;
	
	private void PlaySound()
	{
		if (_soundName != string.Empty)
			StartCoroutine("SoundProcess");
	}
	
	private void OnDisable()
	{
		StopAllCoroutines();
	}
	
	private IEnumerator SoundProcess()
	{
		yield return new WaitForSeconds(_startSeconds);
		
		GameUtil.PlayAudio(SoundType.ST_EFFECT, _soundName);
		
		while (true)
		{
			if (_loopSeconds == 0.0f)
				break;
			
			yield return new WaitForSeconds(_loopSeconds);
			GameUtil.PlayAudio(SoundType.ST_EFFECT, _soundName);
		}
	}
}
