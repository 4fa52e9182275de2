/*
 * Fades the tk2dSprite on this object in or out over a given number of seconds by setting its
 * alpha from a coroutine. Starting either fade stops any fade already running.
 */
using System.Collections;
using UnityEngine;

public class AnimationFade : MonoBehaviour
{
	private tk2dSprite _tk2dSprite;
	
	private void OnDestroy()
	{
		StopAllCoroutines();
	}

	public void StartFadeIn(float _sec)
	{
		if (_tk2dSprite == null)
			_tk2dSprite = GameUtil.GetSafeComponent<tk2dSprite>(gameObject);
		
		if (_tk2dSprite == null)
			return;
		
		StopAllCoroutines();
		StartCoroutine("_fadeIn", _sec);
	}
	
	IEnumerator _fadeIn(float _sec)
	{
		float _time = 0.0f;
		
		while (true)
		{
			_time += Time.deltaTime;
			
			if (_time >= _sec)
				break;
			
			// The alpha is 1 - cos(t/sec·π/2), which rises from 0 to 1 slowly at first; at half
			// the time it is about 0.29.
			_tk2dSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f - Mathf.Cos(_time /  _sec * Mathf.PI * 0.5f));
			yield return null;
		}
		
		// The loop exits before drawing the last frame, so full opacity is set here.
		_tk2dSprite.color = Color.white;
	}
	
	public void StartFadeOut(float _sec)
	{
		if (_tk2dSprite == null)
			_tk2dSprite = GameUtil.GetSafeComponent<tk2dSprite>(gameObject);
		
		if (_tk2dSprite == null)
			return;
		
		StopAllCoroutines();
		StartCoroutine("_fadeOut", _sec);
	}
	
	IEnumerator _fadeOut(float _sec)
	{
		
		float _time = 0.0f;
		
		while (true)
		{
			_time += Time.deltaTime;
			
			if (_time >= _sec)
				break;
			
			// The alpha is cos(t/sec·π/2), which falls from 1 to 0; at half the time it is about
			// 0.71.
			_tk2dSprite.color = new Color(1.0f, 1.0f, 1.0f, Mathf.Cos(_time /  _sec * Mathf.PI * 0.5f));
			yield return null;
		}
		
		_tk2dSprite.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	}
}
