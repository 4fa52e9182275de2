/*
 * Keeps the battle lock screen in step with BattleRepeatManager's lock state. OnClickLock locks at
 * once, but unlocking requires holding the unlock control for _unLockPressSec of real time while
 * an effect sprite fades in. After each change, UpdateScreenLock shows or hides the lock screen
 * and lock button. Play drives animations on real time whenever Time.timeScale is not 1.
 */
using System.Collections;
using UnityEngine;

public class ScreenLockManager : MonoBehaviour
{
	public GameObject _objectLockScreen;
	public UILabel _labelUnlockText;
	public Transform[] _transAnimObjects;
	public Animation _anim;
	public string[] _animName;
	public UISprite _spriteUnLockEffect;
	public GameObject _objectLockButton;
	public UILabel _labelockText;

	/// <summary>
	/// Default hold time. Awake replaces it with the configured value.
	/// </summary>
	private float _unLockPressSec = 1.2f;

	/// <summary>
	/// These values index _animName, so it must hold at least two names in this order.
	/// </summary>
	private enum ScreenLockAnimType
	{
		LockScreen,
		UnLockScreen
	}

	void Awake()
	{
		_unLockPressSec = GameDefaultData.Data._screenUnlockSecond;
		_labelUnlockText.text = LocalTextData.GetLocalText(2551);

		UpdateScreenLock();
	}

	/// <summary>
	/// When locked, it resets the animated objects' scale, fades the lock screen in and fades the
	/// button out. When unlocked, it plays the unlock animation and fades the screen out if it is
	/// up, and shows the button only while battle repeat is on. The early return for a hidden
	/// button with repeat off skips the label update at the end.
	/// </summary>
	private void UpdateScreenLock()
	{
		_spriteUnLockEffect.alpha = 0.0f;

		if (BattleRepeatManager.IsScreenLock())
		{
			for (int i=0,_max=_transAnimObjects.Length;i<_max;++i)
			{
				_transAnimObjects[i].localScale = Vector3.one;
			}

			if (!_objectLockScreen.activeInHierarchy)
			{
				_spriteUnLockEffect.alpha = 0.0f;

				_objectLockScreen.SetActive(true);

				_objectLockScreen.SendMessage("ActiveProcessByRealTime",0.3f);
			}

			if (_objectLockButton.activeInHierarchy)
			{
				_objectLockButton.SendMessage("InActiveProcessByRealTime");
			}
		}
		else
		{
			if (_objectLockScreen.activeInHierarchy)
			{
				StartCoroutine("Play",_animName[(int)ScreenLockAnimType.UnLockScreen]);

				_objectLockScreen.SendMessage("InActiveProcessByRealTime");
			}

			if (!_objectLockButton.activeInHierarchy)
			{
				if (BattleRepeatManager.IsBattleRepeat() == false)
				{
					return;
				}

				_spriteUnLockEffect.alpha = 0.0f;

				_objectLockButton.SetActive(true);

				_objectLockButton.SendMessage("ActiveProcessByRealTime",0.3f);
			}
			else
			{
				if (BattleRepeatManager.IsBattleRepeat() == false)
				{
					_objectLockButton.SetActive(false);
				}
			}
		}

		if (_objectLockButton.activeInHierarchy)
		{
			_labelockText.text = LocalTextData.GetLocalText(610);
			_objectLockButton.SendMessage("Sort");
		}
	}

	public void OnClickLock()
	{
		if (BattleRepeatManager.IsScreenLock())
		{
			return;
		}

		BattleRepeatManager.SetScreenLock(true);
		UpdateScreenLock();
	}

	public void OnPressUnLock()
	{
		if (BattleRepeatManager.IsScreenLock() == false)
		{
			return;
		}

		_spriteUnLockEffect.alpha = 0.0f;
		StartCoroutine("OnUnLockProcess");
	}

	public void OnReleaseUnLock()
	{
		_spriteUnLockEffect.alpha = 0.0f;
		StopCoroutine("OnUnLockProcess");
	}

	/// <summary>
	/// Counts real time, so Time.timeScale has no effect on the hold. Alpha is _time /
	/// _unLockPressSec, so 0.6 s into a 1.2 s hold gives 0.5. Releasing stops this coroutine by
	/// name before it finishes.
	/// </summary>
	private IEnumerator OnUnLockProcess()
	{
		yield return null;

		float _rate = 0.0f;
		float _time = 0.0f;

		float _prevTime = Time.realtimeSinceStartup;

		while(true)
		{
			if (_time > _unLockPressSec)
			{
				_spriteUnLockEffect.alpha = 1.0f;

				ScreenUnLock();
				break;
			}

			_time += Time.realtimeSinceStartup - _prevTime;
			_prevTime = Time.realtimeSinceStartup;

			_rate = _time / _unLockPressSec;
			float _alpha = 1.0f * Mathf.Min(1.0f,_rate);
			_spriteUnLockEffect.alpha = _alpha;

			yield return null;
		}
	}

	private void ScreenUnLock()
	{
		BattleRepeatManager.SetScreenLock(false);
		UpdateScreenLock();
	}

	public void OnClickLockScreenBackground()
	{
		StartCoroutine("Play",_animName[(int)ScreenLockAnimType.LockScreen]);
	}

	/// <summary>
	/// At a time scale of 1 the animation plays normally and the coroutine ends at once. Otherwise
	/// each frame sets the normalized time from real time and samples the animation. It stops after
	/// one length unless the wrap mode is Loop, which restarts from 0.
	/// </summary>
	public IEnumerator Play(string _animPlayName)
	{
		_anim.Play(_animPlayName);

		if (Time.timeScale != 1.0f)
		{
			AnimationState _currState = _anim[_animPlayName];
			bool _isPlaying = true;

			float _progressTime = 0.0f;
			float _timeAtLastFrame = 0.0f;
			float _timeAtCurrentFrame = 0.0f;
			float _deltaTime = 0.0f;

			_anim.Play();
			_timeAtLastFrame = Time.realtimeSinceStartup;
			while(_isPlaying)
			{
				_timeAtCurrentFrame = Time.realtimeSinceStartup;
				_deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
				_timeAtLastFrame = _timeAtCurrentFrame;

				_progressTime += _deltaTime;
				// For example, 0.5 s of progress on a 2 s clip gives a normalized time of 0.25.
				_currState.normalizedTime = _progressTime / _currState.length;
				_anim.Sample();

				if (_progressTime >= _currState.length)
				{
					if (_currState.wrapMode != WrapMode.Loop)
					{
						_isPlaying = false;
					}
					else
					{
						_progressTime= 0.0f;
					}
				}

				yield return new WaitForEndOfFrame();
			}
		}
	}
}
