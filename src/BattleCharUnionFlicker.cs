/*
 * Drives a looping alpha pulse on two additive sprites: the character's own sprite and a grid
 * sprite handed in through AddGridAdditive, which must arrive before ShowCharUnionFlicker runs.
 * Showing records their starting colors, tints both with _flickerColor and starts FadeOut, which
 * hands off to FadeIn and back again without end. Hiding stops that loop, restores the recorded
 * colors and deactivates both sprites.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleCharUnionFlicker : MonoBehaviour
{
	public tk2dSprite _tk2dSpriteCharAdditive;
	public Color _flickerColor;
	public float _maxAlpha = 0.8f;
	public float _minAlpha = 0.2f;
	public float _fadeInDuration;
	public float _fadeOutDuration;

	private tk2dSprite _gridAdditive;

	/// <summary>
	/// White means "not yet recorded", so a sprite whose real color is white is never saved or
	/// restored. OnDisable resets both fields so the next show records again.
	/// </summary>
	private Color _defaultColor = Color.white;
	private Color _defaultGridColor = Color.white;

	private void OnDisable()
	{
		_defaultColor = Color.white;
		_defaultGridColor = Color.white;
	}

	private void AddGridAdditive(GameObject _object)
	{
		_gridAdditive = GameUtil.GetSafeComponent<tk2dSprite>(_object);
	}

	private void ShowCharUnionFlicker()
	{
		if (_defaultColor == Color.white) {
			_defaultColor = _tk2dSpriteCharAdditive.color;
		}

		if (_defaultGridColor == Color.white) {
			_defaultGridColor = _gridAdditive.color;
		}

		_tk2dSpriteCharAdditive.color = _flickerColor;
		_tk2dSpriteCharAdditive.gameObject.SetActive(true);
		_gridAdditive.color = _flickerColor;
		_gridAdditive.gameObject.SetActive(true);

		// Stopping first keeps a repeated show from running two fade loops at once.
		StopAllCoroutines();
		StartCoroutine("FadeOut", _flickerColor);
	}

	private void HideCharUnionFlicker()
	{
		StopAllCoroutines();

		if (_defaultColor != Color.white) {
			_tk2dSpriteCharAdditive.color = _defaultColor;
		}
		_tk2dSpriteCharAdditive.gameObject.SetActive(false);

		if (_defaultGridColor != Color.white) {
			_gridAdditive.color = _defaultGridColor;
		}
		_gridAdditive.gameObject.SetActive(false);
	}

	private IEnumerator FadeOut(Color _color)
	{
		float _time = 0;
		float _prevTime = Time.realtimeSinceStartup;
		// Time advances by Time.deltaTime while the game runs, and by real elapsed time when
		// timeScale is 0, so the pulse keeps moving during a pause. Cosine takes alpha from
		// _maxAlpha down to _minAlpha; with the defaults, halfway gives 0.2 + 0.6 * 0.707 ≈ 0.62.
		while (_time < _fadeOutDuration) {
			if (Time.timeScale > 0f) {
				_time += Time.deltaTime;
			} else {
				_time += (Time.realtimeSinceStartup - _prevTime);
				_prevTime = Time.realtimeSinceStartup;
			}
			_color.a = _minAlpha + (_maxAlpha - _minAlpha) * Mathf.Cos((float)_time / (float)_fadeOutDuration * Mathf.PI / 2);
			_tk2dSpriteCharAdditive.color = _color;
			_gridAdditive.color = _color;
			yield return null;
		}

		// The last frame can stop short of the duration, so alpha is snapped to the end value
		// before the next phase starts.
		_color.a = _minAlpha;
		_tk2dSpriteCharAdditive.color = _color;
		_gridAdditive.color = _color;

		StartCoroutine("FadeIn", _color);
	}

	private IEnumerator FadeIn(Color _color)
	{
		float _time = 0;
		float _prevTime = Time.realtimeSinceStartup;
		while (_time < _fadeInDuration) {
			if (Time.timeScale > 0f) {
				_time += Time.deltaTime;
			} else {
				_time += (Time.realtimeSinceStartup - _prevTime);
				_prevTime = Time.realtimeSinceStartup;
			}
			// Sine rises from _minAlpha at time 0 to _maxAlpha at the full duration, mirroring
			// FadeOut.
			_color.a = _minAlpha + (_maxAlpha - _minAlpha) * Mathf.Sin((float)_time / (float)_fadeInDuration * Mathf.PI / 2);
			_tk2dSpriteCharAdditive.color = _color;
			_gridAdditive.color = _color;
			yield return null;
		}

		_color.a = _maxAlpha;
		_tk2dSpriteCharAdditive.color = _color;
		_gridAdditive.color = _color;

		StartCoroutine("FadeOut", _color);
	}
}
