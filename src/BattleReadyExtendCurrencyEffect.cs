/*
 * Shows a currency icon and amount that float upward and fade out, then hides itself. StartEffect
 * splits an "atlas*sprite" path, swaps the atlas or sprite only when it differs, and writes the
 * count. It then restarts EffectProcess, which animates for half a second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public struct BattleReadyExtendCurrencyEffectData
{
	public int _count;
	public string _iconPath;
	public BattleReadyExtendCurrencyEffectData(string _iconPath, int _count)
	{
		this._iconPath = _iconPath;
		this._count = _count;
	}
};
public class BattleReadyExtendCurrencyEffect : MonoBehaviour
{
	public UISprite _spriteIcon = null;
	public UILabel _labelAmount = null;

	void StartEffect(BattleReadyExtendCurrencyEffectData _data)
	{
		string[] splitText = _data._iconPath.Split('*');
		// A path without a '*' is logged and ignored.
		if(splitText.Length < 2)
		{
			GameUtil.Log("BattleReadyExtendCurrencyEffect Error Path!!!!! : " + _data._iconPath);
			return;
		}

		if (_spriteIcon.atlas == null || _spriteIcon.atlas.name.CompareTo(splitText[0]) != 0)
		{
			_spriteIcon.atlas = nguiSpriteManager.GetAtlas(splitText[0]);
		}

		if (_spriteIcon.spriteName.CompareTo(splitText[1]) != 0)
		{
			_spriteIcon.spriteName = splitText[1];
		}

		_labelAmount.text = _data._count.ToString();
		gameObject.SendMessage("Sort");

		// Stopping first makes a repeated call restart the animation, rather than running two
		// animations at once.
		StopAllCoroutines();
		StartCoroutine(EffectProcess());
	}
	IEnumerator EffectProcess()
	{
		float _time = 0.0f;
		float _alpha = 0.0f;
		Vector3 _endPos = new Vector3(0, 30, 0);
		Transform _transform = this.transform;
		_spriteIcon.alpha = 1.0f;
		_labelAmount.alpha = 1.0f;
	
		while (true)
		{
			_time += Time.deltaTime;
			if (_time >= 0.5f)
				break;

			if (_time >= 0.35f)
			{
				// During the last 0.15 seconds, alpha eases from 1 to 0 along a sine curve.
				_alpha = 1.0f - Mathf.Sin((_time - 0.35f) / (0.5f - 0.35f) * Mathf.PI / 2);
				_spriteIcon.alpha = _alpha;
				_labelAmount.alpha = _alpha;
			}
			// The position equals the end position times sin(t / 0.5 · π/2). For example, at t =
			// 0.25 this gives about 0.707, so y ≈ 21.2.
			_transform.localPosition = (Vector3.zero) - ((Vector3.zero - _endPos) * Mathf.Sin(_time / 0.5f * Mathf.PI / 2));
			yield return null;
		}

		gameObject.SetActive(false);
		yield break;
	}
}
