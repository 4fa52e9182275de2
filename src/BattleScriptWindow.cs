/*
 * Plays a scripted dialogue with one BattleScriptBasic entry per step, showing left and right
 * portraits, a speaker name tag and a text label. SetUpBattleScript stores the list, sets up step
 * 0 and starts the fade-in and slide-in coroutines. Each OnNextStepButton press then either
 * finishes the current line's reveal or moves to the next step, as chosen by _state. Running past
 * the last step, or OnSkipButton, enters BSS_CLOSE and starts FadeOut and BlindOut, and FadeOut
 * ends by sending CloseObject to this GameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleScriptWindow : MonoBehaviour
{
	public Transform _objectButton;
	public UISprite _spriteLeftChar;
	public UISprite _spriteRightChar;
	public UISprite _spritePopup;
	public UILabel _labelScript;
	public GameObject _objectSkip;
	public Vector3 _startLeftChar;
	public Vector3 _startRightChar;
	public Vector3 _startBottomPopup;
	public Vector3 _endLeftChar;
	public Vector3 _endRightChar;
	public Vector3 _endBottomPopup;
	public GameObject _leftNameObject;
	public GameObject _rightNameObject;
	public GameObject _objectBackground;
	public Vector3 _targetPos;
	public Vector3 _startPos;
	public float _leftPivotX;
	public float _rightPivotX;
	private int _currentStep;
	/// <summary>
	/// BSS_TEXTSKIP while a line is still being revealed, BSS_NEXTSTEP once it is fully shown, and
	/// BSS_CLOSE while closing.
	/// </summary>
	private BattleScriptState _state;
	private List<BattleScriptBasic> _battleScriptBasic;
	private Transform _transformLabel;
	/// <summary>
	/// Decides the label pivot and x position for the current line and is recomputed on every step
	/// from the portrait colors.
	/// </summary>
	private bool _isTalkingLeftNpc = true;
	private void Awake()
	{
		this._transformLabel = this._labelScript.transform;
	}
	private void OnEnable()
	{
		this._objectSkip.SetActive(true);
	}
	private void OnDisable()
	{
		// Leaving BSS_CLOSE here means OnSkipButton is no longer blocked after the window is
		// enabled again.
		base.StopAllCoroutines();
		this._state = BattleScriptState.BSS_TEXTSKIP;
	}
	private void OnClose()
	{
		this.OnNextStepButton();
	}
	private void SetUpBattleScript(List<BattleScriptBasic> _basic)
	{
		base.StopAllCoroutines();
		this._battleScriptBasic = _basic;
		this._labelScript.text = string.Empty;
		// Step 0 is set up before FadeIn and BlindIn start, so its sprites are in place as they
		// appear.
		this.NextSetUpBattleScript(0);
		base.StartCoroutine("FadeIn");
		base.StartCoroutine("BlindIn");
	}
	public void OnNextStepButton()
	{
		// A press during the reveal completes it, a press after it advances, and presses in
		// BSS_CLOSE do nothing.
		switch (this._state)
		{
		case BattleScriptState.BSS_TEXTSKIP:
			this.AllTextOutput();
			break;
		case BattleScriptState.BSS_NEXTSTEP:
			this.NextSetUpBattleScript(this._currentStep + 1);
			break;
		}
	}
	private void AllTextOutput()
	{
		// Skips the reveal by forcing portraits, popup and label fully visible and placing the
		// label at _targetPos.
		this._spriteLeftChar.alpha = 1f;
		this._spriteRightChar.alpha = 1f;
		this._spritePopup.alpha = 1f;
		if (this._battleScriptBasic == null)
		{
			this._labelScript.text = string.Empty;
		}
		else
		{
			// "$" in script text and names is replaced by the player's ID from UserDataManager.
			this._labelScript.text = this._battleScriptBasic[this._currentStep]._scriptText.Replace("$", UserDataManager.UserData.GetID());
		}
		this._labelScript.alpha = 1f;
		this._transformLabel.localPosition = this._targetPos;
		this._state = BattleScriptState.BSS_NEXTSTEP;
	}
	private void NextSetUpBattleScript(int _step)
	{
		base.StopCoroutine("FadeOut");
		base.StopCoroutine("BlindOut");
		base.StopCoroutine("TextProcess");
		this._currentStep = _step;
		this._state = BattleScriptState.BSS_TEXTSKIP;
		// A null list or a step past the last entry ends the dialogue through OnSkipButton.
		if (this._battleScriptBasic != null && _step < this._battleScriptBasic.Count)
		{
			// A portrait whose red channel is above 0.5 counts as the speaker and gets the name
			// tag on its side. Left is the default, and the right portrait overrides it when both
			// qualify. If neither qualifies, the name tags keep their previous state. A portrait
			// path of "none" hides that side.
			this._isTalkingLeftNpc = true;
			if (this._battleScriptBasic[_step]._leftCharImg != "none")
			{
				this._spriteLeftChar.gameObject.SetActive(true);
				// Portraits are resized to the sprite's pixel size and then scaled by 1.5 on every
				// axis.
				this._spriteLeftChar.SendMessage("ChangeSpriteByPath", this._battleScriptBasic[_step]._leftCharImg);
				this._spriteLeftChar.color = GameUtil.GetStringByColor(this._battleScriptBasic[_step]._leftCharColor);
				this._spriteLeftChar.MakePixelPerfect();
				this._spriteLeftChar.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
				Color color = this._spriteLeftChar.color;
				if (color.r > 0.5f)
				{
					NGUITools.SetActive(this._rightNameObject, false);
					NGUITools.SetActive(this._leftNameObject, true);
					this._leftNameObject.SendMessage("SetText", this._battleScriptBasic[_step]._npcName.Replace("$", UserDataManager.UserData.GetID()));
				}
			}
			else
			{
				this._spriteLeftChar.gameObject.SetActive(false);
			}
			if (this._battleScriptBasic[_step]._rightCharImg != "none")
			{
				this._spriteRightChar.gameObject.SetActive(true);
				this._spriteRightChar.SendMessage("ChangeSpriteByPath", this._battleScriptBasic[_step]._rightCharImg);
				this._spriteRightChar.color = GameUtil.GetStringByColor(this._battleScriptBasic[_step]._rightCharColor);
				this._spriteRightChar.MakePixelPerfect();
				this._spriteRightChar.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
				if (this._spriteRightChar.color.r > 0.5f)
				{
					this._isTalkingLeftNpc = false;
					NGUITools.SetActive(this._leftNameObject, false);
					NGUITools.SetActive(this._rightNameObject, true);
					this._rightNameObject.SendMessage("SetText", this._battleScriptBasic[_step]._npcName.Replace("$", UserDataManager.UserData.GetID()));
				}
			}
			else
			{
				this._spriteRightChar.gameObject.SetActive(false);
			}
			this._labelScript.text = this._battleScriptBasic[_step]._scriptText.Replace("$", UserDataManager.UserData.GetID());
			// The label text is set here and again inside TextProcess, which also fades and slides
			// it in.
			base.StartCoroutine("TextProcess", this._battleScriptBasic[_step]._scriptText.Replace("$", UserDataManager.UserData.GetID()));
		}
		else
		{
			this.OnSkipButton();
		}
	}
	private void SetTalkLabelPivot(bool _isLeft)
	{
		if (_isLeft)
		{
			this._labelScript.pivot = UIWidget.Pivot.TopLeft;
			this._targetPos.x = this._leftPivotX;
			this._startPos.x = this._leftPivotX;
		}
		else
		{
			this._labelScript.pivot = UIWidget.Pivot.TopRight;
			this._targetPos.x = this._rightPivotX;
			this._startPos.x = this._rightPivotX;
		}
	}
	private IEnumerator TextProcess(string _text)
	{
		this.SetTalkLabelPivot(this._isTalkingLeftNpc);
		float _delaySec = 0.2f;
		float _currentSec = 0f;
		// Timing uses realtimeSinceStartup, so the 0.2 second reveal also runs when Time.timeScale
		// is 0. For example, after 0.1 s the progress is 0.5, so alpha is 0.5 and the label is
		// halfway from _startPos to _targetPos.
		float _startSec = Time.realtimeSinceStartup;
		this._labelScript.text = _text;
		this._labelScript.alpha = 0f;
		this._transformLabel.localPosition = this._startPos;
		while (true)
		{
			_currentSec += Time.realtimeSinceStartup - _startSec;
			_startSec = Time.realtimeSinceStartup;
			if (_currentSec >= _delaySec)
			{
				break;
			}
			float _progress = _currentSec / _delaySec;
			this._labelScript.alpha = _progress;
			this._transformLabel.localPosition = this._startPos - (this._startPos - this._targetPos) * _progress;
			yield return null;
		}
		this._labelScript.alpha = 1f;
		this._transformLabel.localPosition = this._targetPos;
		// The line becomes advanceable only here or when AllTextOutput forces it.
		this._state = BattleScriptState.BSS_NEXTSTEP;
		yield break;
	}
	public void OnSkipButton()
	{
		if (this._state == BattleScriptState.BSS_CLOSE)
		{
			return;
		}
		// Setting BSS_CLOSE first makes repeated skip presses start the closing coroutines only
		// once.
		this._state = BattleScriptState.BSS_CLOSE;
		this._battleScriptBasic = null;
		this._objectSkip.SetActive(false);
		base.StartCoroutine("FadeOut");
		base.StartCoroutine("BlindOut");
	}
	private IEnumerator FadeIn()
	{
		this._spriteLeftChar.alpha = 0f;
		this._spriteRightChar.alpha = 0f;
		this._spritePopup.alpha = 0f;
		float _currentTime = 0f;
		// Uses scaled Time.deltaTime, so unlike TextProcess this fade stalls while Time.timeScale
		// is 0. Alpha rises linearly over 0.5 s.
		float _moveSec = 0.5f;
		while (true)
		{
			_currentTime += Time.deltaTime;
			if (_currentTime >= _moveSec)
			{
				break;
			}
			float alpha = _currentTime / _moveSec;
			this._spriteLeftChar.alpha = alpha;
			this._spriteRightChar.alpha = alpha;
			this._spritePopup.alpha = alpha;
			yield return null;
		}
		this._spriteLeftChar.alpha = 1f;
		this._spriteRightChar.alpha = 1f;
		this._spritePopup.alpha = 1f;
		yield break;
	}
	private IEnumerator FadeOut()
	{
		float _currentTime = 0f;
		float _moveSec = 0.5f;
		while (true)
		{
			_currentTime += Time.deltaTime;
			if (_currentTime >= _moveSec)
			{
				break;
			}
			float alpha = 1f - _currentTime / _moveSec;
			this._spriteLeftChar.alpha = alpha;
			this._spriteRightChar.alpha = alpha;
			this._spritePopup.alpha = alpha;
			yield return null;
		}
		// The background is hidden and CloseObject is sent only after the 0.5 s fade completes, so
		// stopping this coroutine early skips both.
		this._objectBackground.SetActive(false);
		base.gameObject.SendMessage("CloseObject");
		yield break;
	}
	private IEnumerator BlindIn()
	{
		float _currentTime = 0f;
		float _moveSec = 0.25f;
		Transform _leftCharTransform = this._spriteLeftChar.gameObject.transform;
		Transform _rightCharTransform = this._spriteRightChar.gameObject.transform;
		Transform _popUpTransform = this._objectButton;
		while (true)
		{
			_currentTime += Time.deltaTime;
			if (_currentTime >= _moveSec)
			{
				break;
			}
			// Ease-in curve where progress p = t / 0.25 becomes 1 - cos(p * pi / 2). At t = 0.125
			// s this is about 0.29, so the slide starts slowly and speeds up toward the end
			// positions.
			float _easedProgress = 1f - Mathf.Cos(_currentTime / _moveSec * 1.5707964f);
			_leftCharTransform.localPosition = this._startLeftChar - (this._startLeftChar - this._endLeftChar) * _easedProgress;
			_rightCharTransform.localPosition = this._startRightChar - (this._startRightChar - this._endRightChar) * _easedProgress;
			_popUpTransform.localPosition = this._startBottomPopup - (this._startBottomPopup - this._endBottomPopup) * _easedProgress;
			yield return null;
		}
		_leftCharTransform.localPosition = this._endLeftChar;
		_rightCharTransform.localPosition = this._endRightChar;
		_popUpTransform.localPosition = this._endBottomPopup;
		yield break;
	}
	private IEnumerator BlindOut()
	{
		float _currentTime = 0f;
		float _moveSec = 0.25f;
		Transform _leftCharTransform = this._spriteLeftChar.gameObject.transform;
		Transform _rightCharTransform = this._spriteRightChar.gameObject.transform;
		Transform _popUpTransform = this._objectButton;
		while (true)
		{
			_currentTime += Time.deltaTime;
			if (_currentTime >= _moveSec)
			{
				break;
			}
			float _easedProgress = 1f - Mathf.Cos(_currentTime / _moveSec * 1.5707964f);
			_leftCharTransform.localPosition = this._endLeftChar - (this._endLeftChar - this._startLeftChar) * _easedProgress;
			_rightCharTransform.localPosition = this._endRightChar - (this._endRightChar - this._startRightChar) * _easedProgress;
			_popUpTransform.localPosition = this._endBottomPopup - (this._endBottomPopup - this._startBottomPopup) * _easedProgress;
			yield return null;
		}
		_leftCharTransform.localPosition = this._startLeftChar;
		_rightCharTransform.localPosition = this._startRightChar;
		_popUpTransform.localPosition = this._startBottomPopup;
		yield break;
	}
	private void SetBackGroundMapPath(string _path)
	{
		// The background is shown here and hidden only at the end of FadeOut.
		this._objectBackground.SetActive(true);
		this._objectBackground.SendMessage("ChangeSpriteByPath", _path);
	}
}
