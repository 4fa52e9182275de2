using System.Collections;
using UnityEngine;

/// <summary>
/// Fades the pop-up it sits on: ActiveProcess fades it in over the given seconds, InActiveProcess
/// fades it out over the same time and then deactivates it, StopAllProcess ends a fade. The alpha
/// goes out as SetColor, which the fade receivers on the same object apply. The fades run by real time,
/// so the ...ByRealTime names (the battle repeat's screen lock) are the same fades; SetFadeTime sets the
/// time of a fade-out whose object was shown without a fade-in.
/// </summary>
public class ActiveFadeProcess : MonoBehaviour
{
	private float _fadeTime;

	private void ActiveProcess(float _seconds)
	{
		_fadeTime = _seconds;
		StopAllProcess();
		StartCoroutine("ColorFadeInProcess");
	}

	private void InActiveProcess()
	{
		StopAllProcess();
		StartCoroutine("ColorFadeOutProcess");
	}

	private void ActiveProcessByRealTime(float _seconds)
	{
		ActiveProcess(_seconds);
	}

	private void InActiveProcessByRealTime()
	{
		InActiveProcess();
	}

	private void SetFadeTime(float _seconds)
	{
		_fadeTime = _seconds;
	}

	private void StopAllProcess()
	{
		StopCoroutine("ColorFadeInProcess");
		StopCoroutine("ColorFadeOutProcess");
	}

	private IEnumerator ColorFadeInProcess()
	{
		float _currentTime = 0;
		while (_currentTime < _fadeTime)
		{
			gameObject.SendMessage("SetColor", _currentTime / _fadeTime);
			_currentTime += Time.unscaledDeltaTime;
			yield return null;
		}
		gameObject.SendMessage("SetColor", 1.0f);
	}

	private IEnumerator ColorFadeOutProcess()
	{
		float _currentTime = 0;
		while (_currentTime < _fadeTime)
		{
			gameObject.SendMessage("SetColor", 1 - (_currentTime / _fadeTime));
			_currentTime += Time.unscaledDeltaTime;
			yield return null;
		}
		gameObject.SendMessage("SetColor", 0.0f);
		gameObject.SetActive(false);
	}
}
