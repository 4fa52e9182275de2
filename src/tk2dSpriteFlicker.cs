/*
 * Makes a tk2dSprite's alpha pulse between _minAlpha and _maxAlpha while enabled. FadeIn eases up
 * along a quarter sine and then starts FadeOut. FadeOut eases down along a quarter cosine and
 * starts FadeIn again. The RGB channels keep whatever the sprite had when each phase began.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class tk2dSpriteFlicker : MonoBehaviour
{
	public tk2dSprite		_spriteFlicker		= null;
	public float			_fadeInDuration		= 0;
	public float			_fadeOutDuration	= 0;
	
	public float			_maxAlpha			= 0.8f;
	public float			_minAlpha			= 0.2f;

	void OnEnable()
	{
		OnStartFlicker();
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
	}


	private void OnStartFlicker()
	{
		StopAllCoroutines();
		StartCoroutine("FadeIn");
	}
	
	/// <summary>
	/// Stops the pulse and applies the given color exactly as passed in.
	/// </summary>
	private void OnStopFlicker(Color _color)
	{
		StopAllCoroutines();
		_spriteFlicker.color = _color;
	}
	

	private IEnumerator FadeIn()
	{
		Color _color = _spriteFlicker.color;
		float _time = 0.0f;

		// world 정지 상태 check
		float _prevTime = Time.realtimeSinceStartup;

		while(_time < _fadeInDuration)
		{
			// When timeScale is zero, real elapsed time is used instead, so the pulse keeps
			// running while the game is paused.
			if (Time.timeScale > 0.0f)
			{
				_time += Time.deltaTime;
			}
			else
			{
				_time += (Time.realtimeSinceStartup - _prevTime);
				_prevTime = Time.realtimeSinceStartup;
			}
		
			// Example: with min 0.2 and max 0.8, at half the duration sin(π/4) ≈ 0.707, which
			// gives an alpha of about 0.62.
			_color.a = _minAlpha + 
							((_maxAlpha - _minAlpha) * Mathf.Sin((_time / _fadeInDuration) * Mathf.PI / 2));
	
			_spriteFlicker.color = _color;
			yield return 0;
		}

		StartCoroutine("FadeOut");
	}

	private IEnumerator FadeOut()
	{
		Color _color = _spriteFlicker.color;
		float _time = 0.0f;
		// world 정지 상태 check
		float _prevTime = Time.realtimeSinceStartup;

		while(_time < _fadeOutDuration)
		{
			if (Time.timeScale > 0.0f)
			{
				_time += Time.deltaTime;
			}
			else
			{
				_time += (Time.realtimeSinceStartup - _prevTime);
				_prevTime = Time.realtimeSinceStartup;
			}
			
			// The cosine runs from 1 down to 0, so this phase starts at _maxAlpha and ends at
			// _minAlpha.
			_color.a = _minAlpha + 
							((_maxAlpha - _minAlpha) * Mathf.Cos((_time / _fadeOutDuration) * Mathf.PI / 2));
			
			_spriteFlicker.color = _color;
			yield return 0;
		}

		// Both durations at zero would make the coroutines restart each other without
		// yielding, so wait a frame when the loop was skipped.
		if (_time <= 0.0f)
			yield return 0;
		StartCoroutine("FadeIn");
	}

}
