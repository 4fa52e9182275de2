/*
 * Flashes highlight sprites on the grid slots that hold a battle character. The character list and
 * the grid object list are set first. StartFlashes pairs the two lists by index, collects the
 * tk2dSprite from each occupied slot, shows it at full alpha and starts a looping fade. EndFlashes
 * stops that loop and hides the sprites again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleGridBatchAdditive : MonoBehaviour
{
	void OnDestroy()
	{
		base.StopAllCoroutines();
	}

	private void SetBattleCharList(List<BattleCharData> _list)
	{
		this._battleCharList = _list;
	}

	private void SetGridAdditive(List<GameObject> _list)
	{
		this._itemGridAddList = _list;
	}

	/// <summary>
	/// Without a character list nothing happens. The grid list must already be set, because its
	/// Count drives the loop.
	/// </summary>
	private void StartFlashes()
	{
		if (this._battleCharList == null)
		{
			return;
		}
		int i = 0;
		// Cleared so that a repeated call rebuilds the set of sprites instead of appending to it.
		this._spriteList.Clear();
		for (i = 0; i < this._itemGridAddList.Count; i++)
		{
			// Pairing stops at the shorter list. For example, with 6 grids and 4 characters, only
			// indices 0 to 3 are checked.
			if (i >= this._battleCharList.Count)
			{
				break;
			}
			if (this._battleCharList[i].GetChar() != null)
			{
				this._spriteList.Add(GameUtil.GetSafeComponent<tk2dSprite>(this._itemGridAddList[i]));
			}
		}
		Color spriteColor = Color.white;
		for (i = 0; i < this._spriteList.Count; i++)
		{
			this._spriteList[i].gameObject.SetActive(true);
			spriteColor = this._spriteList[i].color;
			spriteColor.a = 1f;
			this._spriteList[i].color = spriteColor;
		}
		base.StartCoroutine("Flashes");
	}

	private void EndFlashes()
	{
		// Stopping first keeps the running fade from overwriting the alpha restored below.
		base.StopAllCoroutines();
		Color white = Color.white;
		for (int i = 0; i < this._spriteList.Count; i++)
		{
			white = this._spriteList[i].color;
			white.a = 1f;
			this._spriteList[i].color = white;
			this._spriteList[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Fades alpha from 1 to 0 and back to 1, then starts itself again, so the pulse repeats until
	/// the coroutines are stopped.
	/// </summary>
	private IEnumerator Flashes()
	{
		int i = 0;
		float _alpha = 1f;
		Color _color = Color.white;
		while (_alpha != 0f)
		{
			// At a rate of 3.333 per second, each half of the fade takes about 0.3 s. For example,
			// at 60 fps each frame moves alpha by about 0.056.
			float _delta = Time.deltaTime * 3.33333325f;
			_alpha = Mathf.MoveTowards(_alpha, 0f, _delta);
			for (i = 0; i < this._spriteList.Count; i++)
			{
				_color = this._spriteList[i].color;
				_color.a = _alpha;
				this._spriteList[i].color = _color;
			}
			yield return null;
		}
		_alpha = 0f;
		while (_alpha != 1f)
		{
			float _delta = Time.deltaTime * 3.33333325f;
			_alpha = Mathf.MoveTowards(_alpha, 1f, _delta);
			for (i = 0; i < this._spriteList.Count; i++)
			{
				_color = this._spriteList[i].color;
				_color.a = _alpha;
				this._spriteList[i].color = _color;
			}
			yield return null;
		}
		base.StartCoroutine("Flashes");
		yield break;
	}

	private List<GameObject> _itemGridAddList;

	private List<BattleCharData> _battleCharList;

	private List<tk2dSprite> _spriteList = new List<tk2dSprite>();
}
