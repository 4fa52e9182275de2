/*
 * Shows a pulsing highlight on a grid cell while it is being selected. ShowSelectingFlicker turns
 * the sprite on and starts FadeOut, which hands over to FadeIn and back again. The loop continues
 * until HideSelectingFlicker stops the coroutines and hides the sprite.
 */
using System.Collections;
using UnityEngine;

public class BattleGridSelecting : MonoBehaviour
{
	private void OnEnable()
	{
		// The sprite starts hidden each time this object is enabled.
		this._tk2dSpriteGridAdd.gameObject.SetActive(false);
	}

	private void ShowSelectingFlicker()
	{
		this._tk2dSpriteGridAdd.gameObject.SetActive(true);
		this._tk2dSpriteGridAdd.color = this._selectingColor;
		// Stopping first prevents two pulse loops from driving the color at the same time.
		base.StopAllCoroutines();
		base.StartCoroutine("FadeOut", this._selectingColor);
	}

	private void HideSelectingFlicker()
	{
		base.StopAllCoroutines();
		this._tk2dSpriteGridAdd.gameObject.SetActive(false);
	}

	private IEnumerator FadeOut(Color _color)
	{
		float _time = 0f;
		float _prevTime = Time.realtimeSinceStartup;
		while (_time < this._fadeOutDuration)
		{
			// When timeScale is 0, time advances by real elapsed time, so the pulse keeps moving
			// while the game is paused.
			if (Time.timeScale > 0f)
			{
				_time += Time.deltaTime;
			}
			else
			{
				_time += Time.realtimeSinceStartup - _prevTime;
				_prevTime = Time.realtimeSinceStartup;
			}
			// Cos over a quarter turn takes alpha from _maxAlpha down to _minAlpha. With the
			// defaults, halfway through the duration alpha is 0.2 + 0.6 × 0.707 ≈ 0.62.
			_color.a = this._minAlpha + (this._maxAlpha - this._minAlpha) * Mathf.Cos(_time / this._fadeOutDuration * 1.57079637f);
			this._tk2dSpriteGridAdd.color = _color;
			yield return null;
		}
		// The end value is set exactly, because the last frame can stop short of it.
		_color.a = this._minAlpha;
		this._tk2dSpriteGridAdd.color = _color;
		base.StartCoroutine("FadeIn", _color);
		yield break;
	}

	private IEnumerator FadeIn(Color _color)
	{
		float _time = 0f;
		float _prevTime = Time.realtimeSinceStartup;
		while (_time < this._fadeInDuration)
		{
			if (Time.timeScale > 0f)
			{
				_time += Time.deltaTime;
			}
			else
			{
				_time += Time.realtimeSinceStartup - _prevTime;
				_prevTime = Time.realtimeSinceStartup;
			}
			// Sin over a quarter turn raises alpha from _minAlpha back to _maxAlpha.
			_color.a = this._minAlpha + (this._maxAlpha - this._minAlpha) * Mathf.Sin(_time / this._fadeInDuration * 1.57079637f);
			this._tk2dSpriteGridAdd.color = _color;
			yield return null;
		}
		_color.a = this._maxAlpha;
		this._tk2dSpriteGridAdd.color = _color;
		base.StartCoroutine("FadeOut", _color);
		yield break;
	}

	public tk2dSprite _tk2dSpriteGridAdd;

	public Color _selectingColor;

	public float _fadeInDuration;

	public float _fadeOutDuration;

	public float _maxAlpha = 0.8f;

	public float _minAlpha = 0.2f;
}
