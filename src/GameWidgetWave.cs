/*
 * Shows a wave banner. SetWave writes localized text 6515 with the wave number and plays the
 * wave-over sound. It then starts a coroutine that deactivates the object after _inActiveSeconds.
 */
using UnityEngine;
using System.Collections;


public class GameWidgetWave : MonoBehaviour
{
	public GameObject	_objectWaveCount;
	public float		_inActiveSeconds;


	private void SetWave(int _wave)
	{
		_objectWaveCount.SendMessage("SetText", LocalTextData.GetLocalText(6515).Replace("@", _wave.ToString()));

		GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._battleWaveOver);
		StartCoroutine("InActiveProcess", _inActiveSeconds);
	}

	private IEnumerator InActiveProcess(float _seconds)
	{
		yield return new WaitForSeconds(_seconds);

		gameObject.SetActive(false);
	}
}
