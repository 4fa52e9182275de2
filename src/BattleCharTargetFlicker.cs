/*
 * Pulses the alpha of an additive sprite between _maxAlpha and _minAlpha, tinted with the owner or
 * enemy color. FadeOut and FadeIn start each other in an endless loop until HideCharTargetFlicker
 * stops them and restores the saved color. When timeScale is 0, the elapsed time comes from real
 * time, so the pulse keeps running while the game is paused.
 */
using UnityEngine;
using System.Collections;

public class BattleCharTargetFlicker : MonoBehaviour 
{
	public tk2dSprite			_tk2dSpriteCharAdditive;
	public Color				_ownerColor;
	public Color				_enemyColor;
	public float				_fadeInDuration;
	public float				_fadeOutDuration;
	public float				_maxAlpha = 0.8f;
	public float				_minAlpha = 0.2f;

	private Color				_defaultColor = Color.white;

	void ShowCharOwnerTargetFlicker()
	{
		// White marks "not captured yet", so the first show records the sprite's own color for
		// Hide to restore.
		if(_defaultColor == Color.white)
			_defaultColor = _tk2dSpriteCharAdditive.color;
		_tk2dSpriteCharAdditive.color = _ownerColor;
		_tk2dSpriteCharAdditive.gameObject.SetActive(true);
		StopAllCoroutines();
		StartCoroutine("FadeOut", _ownerColor);
	}
		
	void ShowCharEnemyTargetFlicker()
	{
		if(_defaultColor == Color.white)
			_defaultColor = _tk2dSpriteCharAdditive.color;
		_tk2dSpriteCharAdditive.color = _enemyColor;
		_tk2dSpriteCharAdditive.gameObject.SetActive(true);
		StopAllCoroutines();
		StartCoroutine("FadeOut", _enemyColor);
	}
		
	void HideCharTargetFlicker()
	{
		StopAllCoroutines();
		_tk2dSpriteCharAdditive.color = _defaultColor;
		_tk2dSpriteCharAdditive.gameObject.SetActive(false);
	}

	IEnumerator FadeOut(Color _color)
	{
		float	_time = 0.0f;
		float	_prevTime = Time.realtimeSinceStartup;

		while(_time < _fadeOutDuration)
		{
			if(Time.timeScale > 0.0f)
			{
				_time += Time.deltaTime;
			}
			else
			{
				// With time stopped, the elapsed time is the real time passed since the previous
				// frame.
				_time += Time.realtimeSinceStartup - _prevTime;
				_prevTime = Time.realtimeSinceStartup;
			}
			// The cos term falls from 1 to 0, so the alpha goes from max to min. With min 0.2 and
			// max 0.8, halfway gives 0.2 + 0.6·0.707 ≈ 0.62.
			_color.a = _minAlpha + (_maxAlpha-_minAlpha) * Mathf.Cos(_time / _fadeOutDuration * 1.5707964f);

			_tk2dSpriteCharAdditive.color = _color;
			yield return null;
		}

		_color.a = _minAlpha;

		_tk2dSpriteCharAdditive.color = _color;

		// Hands off to FadeIn with the alpha pinned at the minimum, so the next phase starts where
		// this one ended.
		StartCoroutine("FadeIn", _color);
	}

	IEnumerator FadeIn(Color _color)
	{
		float	_time = 0.0f;
		float	_prevTime = Time.realtimeSinceStartup;

		while(_time < _fadeInDuration)
		{
			if(Time.timeScale > 0.0f)
			{
				_time += Time.deltaTime;
			}
			else
			{
				_time += Time.realtimeSinceStartup - _prevTime;
				_prevTime = Time.realtimeSinceStartup;
			}
			// The sin term rises from 0 to 1, mirroring FadeOut so the alpha climbs back to the
			// maximum.
			_color.a = _minAlpha + (_maxAlpha-_minAlpha) * Mathf.Sin(_time / _fadeInDuration * 1.5707964f);
			
			_tk2dSpriteCharAdditive.color = _color;
			yield return null;
		}
		
		_color.a = _maxAlpha;
		
		_tk2dSpriteCharAdditive.color = _color;

		StartCoroutine("FadeOut", _color);
	}
}
