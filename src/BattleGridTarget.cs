/*
 * Highlights a grid cell as a target in two ways, both on one sprite. The first is a pulsing owner
 * or enemy flicker that loops FadeOut and FadeIn until HideTargetFlicker is called. The second is
 * a timed flash for wounded or beneficial actions, which colors the sprite for a given number of
 * seconds and then restores the remembered default color and hides it. The flicker entry points
 * stop all coroutines first. The flash entry points first end any flash that is still running.
 */
using System.Collections;
using UnityEngine;

public class BattleGridTarget : MonoBehaviour
{
	private void OnDestroy()
	{
		base.StopAllCoroutines();
	}

	private void OnDisable()
	{
		// Black marks the default color as not yet captured, so after re-enabling, the next flash
		// captures the sprite's color afresh.
		this._actionTarget = false;
		this._defaultColor = Color.black;
		base.StopAllCoroutines();
	}

	private void ShowOwnerTargetFlicker()
	{
		// Remembered so that HideTargetFlicker can put back the color that the pulse overwrites.
		this._lastColor = this._tk2dSpriteGridAdd.color;
		this._tk2dSpriteGridAdd.gameObject.SetActive(true);
		base.StopAllCoroutines();
		base.StartCoroutine("FadeOut", this._ownerTarget);
	}

	private void ShowEnemyTargetFlicker()
	{
		this._lastColor = this._tk2dSpriteGridAdd.color;
		this._tk2dSpriteGridAdd.gameObject.SetActive(true);
		base.StopAllCoroutines();
		base.StartCoroutine("FadeOut", this._enemyTarget);
	}

	private void HideTargetFlicker()
	{
		base.StopAllCoroutines();
		// White is the initial value and means no color was remembered, so the current color is
		// left as it is.
		if (this._lastColor != Color.white)
		{
			this._tk2dSpriteGridAdd.color = this._lastColor;
		}
		this._tk2dSpriteGridAdd.gameObject.SetActive(false);
	}

	private IEnumerator FadeOut(Color _color)
	{
		float _time = 0f;
		float _prevTime = Time.realtimeSinceStartup;
		while (_time < this._fadeOutDuration)
		{
			// As in the selecting pulse, time falls back to real elapsed time while timeScale is
			// 0.
			if (Time.timeScale > 0f)
			{
				_time += Time.deltaTime;
			}
			else
			{
				_time += Time.realtimeSinceStartup - _prevTime;
				_prevTime = Time.realtimeSinceStartup;
			}
			// Alpha falls from _maxAlpha to _minAlpha along a cosine. FadeIn then rises back along
			// a sine.
			_color.a = this._minAlpha + (this._maxAlpha - this._minAlpha) * Mathf.Cos(_time / this._fadeOutDuration * 1.57079637f);
			this._tk2dSpriteGridAdd.color = _color;
			yield return null;
		}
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
			_color.a = this._minAlpha + (this._maxAlpha - this._minAlpha) * Mathf.Sin(_time / this._fadeInDuration * 1.57079637f);
			this._tk2dSpriteGridAdd.color = _color;
			yield return null;
		}
		_color.a = this._maxAlpha;
		this._tk2dSpriteGridAdd.color = _color;
		base.StartCoroutine("FadeOut", _color);
		yield break;
	}

	/// <summary>
	/// Ends a running timed flash early and restores the default color. Coroutines are stopped only
	/// when a flash is active.
	/// </summary>
	private void StopGridObject()
	{
		if (this._actionTarget)
		{
			base.StopAllCoroutines();
			this._actionTarget = false;
			this._tk2dSpriteGridAdd.color = this._defaultColor;
		}
	}

	private void SetWounded(float _seconds)
	{
		this.StopGridObject();
		this._actionTarget = true;
		// The default is captured only while it is still unset, so the flash color is not taken as
		// the default on later calls.
		if (this._defaultColor == Color.black)
		{
			this._defaultColor = this._tk2dSpriteGridAdd.color;
		}
		this._tk2dSpriteGridAdd.gameObject.SetActive(true);
		this._tk2dSpriteGridAdd.color = this._enemyTarget;
		base.StartCoroutine("ActionTargetColor", _seconds);
	}

	private void SetBeneficial(float _seconds)
	{
		this.StopGridObject();
		this._actionTarget = true;
		if (this._defaultColor == Color.black)
		{
			this._defaultColor = this._tk2dSpriteGridAdd.color;
		}
		this._tk2dSpriteGridAdd.gameObject.SetActive(true);
		this._tk2dSpriteGridAdd.color = this._ownerTarget;
		base.StartCoroutine("ActionTargetColor", _seconds);
	}

	/// <summary>
	/// After the delay, the sprite is reset and hidden, and the flag is cleared so StopGridObject
	/// knows that no flash remains.
	/// </summary>
	private IEnumerator ActionTargetColor(float _seconds)
	{
		yield return new WaitForSeconds(_seconds);
		this._tk2dSpriteGridAdd.color = this._defaultColor;
		this._tk2dSpriteGridAdd.gameObject.SetActive(false);
		this._actionTarget = false;
		yield break;
	}

	public tk2dSprite _tk2dSpriteGridAdd;

	public Color _ownerTarget;

	public Color _enemyTarget;

	public float _fadeInDuration;

	public float _fadeOutDuration;

	/// <summary>
	/// True while a timed wounded or beneficial flash is running.
	/// </summary>
	private bool _actionTarget;

	public float _maxAlpha = 0.8f;

	public float _minAlpha = 0.2f;

	private Color _lastColor = Color.white;

	private Color _defaultColor = Color.black;
}
