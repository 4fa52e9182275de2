/*
 * Drives a full-screen black overlay reached through a lazily found singleton. SetFadeIn raises
 * the widget's alpha to 1, and SetFadeOut waits a delay, lowers alpha to 0 and hides the panel.
 * _blackSceneState records where the fade is. Each setter uses it to decide whether to start a
 * coroutine, call the caller's delegate at once, or take over a pending one.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 블랙씬 어떤 씬에서나 이벤트 플레이시 페이드 인 아웃 기능
/// </summary>
public class BlackScene : MonoBehaviour
{
	public delegate void FadeCompleteDelegate();
	private static BlackScene s_instance;
	public GameObject _objectPanel;
	public UIWidget _widgetBlack;
	/// <summary>
	/// Each holds the delegate set by the latest SetFadeIn or SetFadeOut call, which replaces
	/// anything added through the events.
	/// </summary>
	private BlackScene.FadeCompleteDelegate OnFadeInCompleteEvent;
	private BlackScene.FadeCompleteDelegate OnFadeOutCompleteEvent;
	private BlackSceneState _blackSceneState;
	public static BlackScene instance
	{
		get
		{
			if (null == BlackScene.s_instance)
			{
				// Found with FindObjectOfType on first access and cached. OnDestroy and
				// OnApplicationQuit clear the cache so a later access searches again, and a failed
				// search only writes a log and returns null.
				BlackScene.s_instance = (UnityEngine.Object.FindObjectOfType(typeof(BlackScene)) as BlackScene);
				if (null == BlackScene.s_instance)
				{
					GameUtil.Log("BlackScene Fail to Get");
				}
			}
			return BlackScene.s_instance;
		}
	}
	public event BlackScene.FadeCompleteDelegate OnFadeInComplete
	{
		add
		{
			this.OnFadeInCompleteEvent = (BlackScene.FadeCompleteDelegate)Delegate.Combine(this.OnFadeInCompleteEvent, value);
		}
		remove
		{
			this.OnFadeInCompleteEvent = (BlackScene.FadeCompleteDelegate)Delegate.Remove(this.OnFadeInCompleteEvent, value);
		}
	}
	public event BlackScene.FadeCompleteDelegate OnFadeOutComplete
	{
		add
		{
			this.OnFadeOutCompleteEvent = (BlackScene.FadeCompleteDelegate)Delegate.Combine(this.OnFadeOutCompleteEvent, value);
		}
		remove
		{
			this.OnFadeOutCompleteEvent = (BlackScene.FadeCompleteDelegate)Delegate.Remove(this.OnFadeOutCompleteEvent, value);
		}
	}
	private void OnDestroy()
	{
		BlackScene.s_instance = null;
	}
	private void OnApplicationQuit()
	{
		BlackScene.s_instance = null;
	}
	public void OnNetworkError()
	{
		// Fades out with a 0.1 s delay instead of the default 0.3 s. In NONE nothing happens.
		if (this.GetCurrentState() != BlackSceneState.NONE)
		{
			this.SetFadeOut(null, 0.1f);
		}
	}
	public BlackSceneState GetCurrentState()
	{
		return this._blackSceneState;
	}
	public void SetFadeIn(BlackScene.FadeCompleteDelegate _onDelegate)
	{
		// Any fade-out in progress is stopped and the fade-in restarts from alpha 0. When already
		// faded in, the delegate runs at once. In mid fade-in, the pending delegate runs now and
		// the new one waits for the fade to end.
		if (this._blackSceneState == BlackSceneState.NONE || this._blackSceneState == BlackSceneState.BSS_FADE_OUT_ING || this._blackSceneState == BlackSceneState.BSS_FADE_OUT_CALLFUN)
		{
			this._widgetBlack.alpha = 0f;
			this._objectPanel.SetActive(true);
			this.OnFadeInCompleteEvent = _onDelegate;
			base.StopAllCoroutines();
			base.StartCoroutine("FadeIn");
		}
		else if (this._blackSceneState == BlackSceneState.BSS_FADE_IN || this._blackSceneState == BlackSceneState.BSS_FADE_IN_CALLFUN)
		{
			if (_onDelegate != null)
			{
				_onDelegate();
			}
		}
		else if (this._blackSceneState == BlackSceneState.BSS_FADE_IN_ING)
		{
			if (this.OnFadeInCompleteEvent != null)
			{
				this.OnFadeInCompleteEvent();
			}
			this.OnFadeInCompleteEvent = _onDelegate;
		}
	}
	private IEnumerator FadeIn()
	{
		this._blackSceneState = BlackSceneState.BSS_FADE_IN_ING;
		while (this._widgetBlack.alpha != 1f)
		{
			float duration = (Time.timeScale != 0f) ? Time.deltaTime : 0.02f;
			// Each step is ten times the frame time, so a full fade takes about 0.1 s of scaled
			// time. With timeScale 0 each frame adds 0.02 * 10 = 0.2, reaching 1 in five frames.
			this._widgetBlack.alpha = Mathf.MoveTowards(this._widgetBlack.alpha, 1f, duration * 10f);
			yield return null;
		}
		this._blackSceneState = BlackSceneState.BSS_FADE_IN_CALLFUN;
		if (this.OnFadeInCompleteEvent != null)
		{
			this.OnFadeInCompleteEvent();
		}
		// A delegate that starts another fade changes the state, and this check keeps that new
		// state instead of overwriting it.
		if (this._blackSceneState == BlackSceneState.BSS_FADE_IN_CALLFUN)
		{
			this._blackSceneState = BlackSceneState.BSS_FADE_IN;
		}
		yield break;
	}
	public void SetFadeOut(BlackScene.FadeCompleteDelegate _onDelegate, float _delaySec = 0.3f)
	{
		// Mirrors SetFadeIn by starting from full black, running the delegate at once when already
		// clear, and handing off a pending delegate during a fade-out.
		if (this._blackSceneState == BlackSceneState.BSS_FADE_IN || this._blackSceneState == BlackSceneState.BSS_FADE_IN_ING || this._blackSceneState == BlackSceneState.BSS_FADE_IN_CALLFUN)
		{
			this._widgetBlack.alpha = 1f;
			this._objectPanel.SetActive(true);
			this.OnFadeOutCompleteEvent = _onDelegate;
			base.StopAllCoroutines();
			base.StartCoroutine("FadeOut", _delaySec);
		}
		else if (this._blackSceneState == BlackSceneState.NONE || this._blackSceneState == BlackSceneState.BSS_FADE_OUT_CALLFUN)
		{
			if (_onDelegate != null)
			{
				_onDelegate();
			}
		}
		else if (this._blackSceneState == BlackSceneState.BSS_FADE_OUT_ING)
		{
			if (this.OnFadeOutCompleteEvent != null)
			{
				this.OnFadeOutCompleteEvent();
			}
			this.OnFadeOutCompleteEvent = _onDelegate;
		}
	}
	private IEnumerator FadeOut(float _delaySec)
	{
		this._blackSceneState = BlackSceneState.BSS_FADE_OUT_ING;
		// While the game is paused (timeScale 0) the delay runs in real time, as the loop below
		// steps the fade, since a scaled wait would never end.
		if (Time.timeScale != 0f)
		{
			yield return new WaitForSeconds(_delaySec);
		}
		else
		{
			yield return new WaitForSecondsRealtime(_delaySec);
		}
		while (this._widgetBlack.alpha != 0f)
		{
			float duration = (Time.timeScale != 0f) ? Time.deltaTime : 0.02f;
			this._widgetBlack.alpha = Mathf.MoveTowards(this._widgetBlack.alpha, 0f, duration * 10f);
			yield return null;
		}
		// The panel is hidden before the delegate runs, so the callback sees a clear screen.
		this._objectPanel.gameObject.SetActive(false);
		this._blackSceneState = BlackSceneState.BSS_FADE_OUT_CALLFUN;
		if (this.OnFadeOutCompleteEvent != null)
		{
			this.OnFadeOutCompleteEvent();
		}
		if (this._blackSceneState == BlackSceneState.BSS_FADE_OUT_CALLFUN)
		{
			this._blackSceneState = BlackSceneState.BSS_FADE_OUT;
		}
		yield break;
	}
}
