/*
 * Shows a turn-order badge above a character. SetBattleCharData fixes the mode flags once.
 * SetSequenceShow reads the current sequence, from the local or the world view. It then shows a
 * number, a question mark or neither, picks the badge sprite, and starts a poll that calls
 * SetSequenceShow again when the sequence changes. SetChangeSequence slides the badge toward a
 * position, snaps it back and redraws it. OnDisable clears the cached sequence and flags, hides
 * the badge and stops all coroutines.
 */
using UnityEngine;
using System.Collections;

public class BattleCharSequence : MonoBehaviour 
{
	public GameObject		_objectSequence;
	public GameObject		_objectNumber;
	public GameObject		_objectQuestion;
	public string			_stringTurn1Name;
	public string			_stringTurn2Name;
	public string			_stringTurn5Name;

	private BattleCharData	_battleCharData;
	/// <summary>
	/// A sequence of 0 means none is assigned yet; the badge then shows the question mark child.
	/// </summary>
	private byte			_sequence = 0;
	private bool			_isDisabled = false;
	private bool			_isQuestion = false;
	private Transform		_parentTransform;
	private Transform		_transform;
	private Vector3			_defaultPosition = Vector3.zero;

	void OnDisable()
	{
		_sequence = 0;
		_isDisabled = false;
		_isQuestion = false;
		_objectSequence.SetActive (false);
		StopAllCoroutines ();
	}

	void SetBattleCharData(BattleCharData _battleCharData) 
	{
		this._battleCharData = _battleCharData;
		// Either disabled mode makes SetSequenceShow hide the badge instead of showing it.
		_isDisabled = this._battleCharData.IsModeDisabled ();
		if (!_isDisabled) 
		{
			_isDisabled = this._battleCharData.IsModeSequenceDisabled ();
		}
		_isQuestion = this._battleCharData.IsModeSequenceQuestionMark ();
	}

	void SetDeckOut()
	{
		SetSequenceHide();
	}

	void SetSequenceScale(float _scale)
	{
		// The first call caches the badge transform and its authored position, used when the scale
		// returns to exactly 1.
		if(_transform == null)
		{
			_transform = _objectSequence.transform;
			_defaultPosition = _transform.localPosition;
		}

		// Only a scale of exactly 1.0 restores the default position and stops the ping-pong; any
		// other scale moves the badge to (0,60) and starts it.
		if(_scale == 1.0f)
		{
			if(_objectSequence.activeInHierarchy)
				_objectSequence.SendMessage("StopPingPong");
			_transform.localPosition = new Vector3(_defaultPosition.x, _defaultPosition.y, _transform.localPosition.z);
		}
		else
		{
			_transform.localPosition = new Vector3(0.0f, 60.0f, _transform.localPosition.z);
			if(_objectSequence.activeInHierarchy)
				_objectSequence.SendMessage("StartPingPong");
		}
		_transform.localScale = new Vector3(_scale, _scale, 1.0f);
	}

	void SetSequenceShow()
	{
		if (_isDisabled) {
			SetSequenceHide ();
			return;
		} else if (_battleCharData != null) {
			if(BattlePlayManager.IsSequenceLocalView())
				_sequence = _battleCharData.GetSequence();
			else
				_sequence = _battleCharData.GetWorldSequence();
			
			_objectSequence.SetActive(true);

			// In question-mark mode, both children are hidden and only the badge sprite below
			// marks the state.
			if (_isQuestion) {
				_objectNumber.SetActive(false);
				_objectQuestion.SetActive(false);
			} else if (_sequence == 0) {
				_objectNumber.SetActive (false);
				_objectQuestion.SetActive (true);
			} else {
				_objectQuestion.SetActive (false);
				_objectNumber.SetActive (true);
				_objectNumber.SendMessage ("SetNumber", (int)_sequence);
			}

			// Sequence 1 gets the first sprite; any other value, including 0, gets the second.
			if (_isQuestion) 
			{
				_objectSequence.SendMessage ("ChangeSpriteByName", _stringTurn5Name);
			} 
			else if (_sequence == 1) 
			{
				_objectSequence.SendMessage ("ChangeSpriteByName", _stringTurn1Name);
			} 
			else 
			{
				_objectSequence.SendMessage ("ChangeSpriteByName", _stringTurn2Name);
			}

			// Question-mark mode never polls, so its badge stays as drawn until shown again.
			if (!_isQuestion) 
			{
				StopAllCoroutines ();
				StartCoroutine ("ProcessSequenceCheck");
			}
		}
	}

	void SetSequenceHide()
	{
		_objectSequence.SetActive(false);
		StopAllCoroutines ();
	}

	void SetChangeSequence(Vector3	_movePos)
	{
		StopAllCoroutines();
		
		if(_transform == null)
			_transform = _objectSequence.transform;

		if(_parentTransform == null)
			_parentTransform = transform;

		StartCoroutine("SequenceChangeMove", _movePos);
	}
	
	IEnumerator SequenceChangeMove(Vector3	_movePos)
	{
		float	_sec = 0.2f;
		float	_currentTime = 0.0f;
		Vector3	_startPos = _transform.localPosition;
		// Converts the destination into the badge's frame. For example, with movePos (100,0),
		// parent at (40,0) and start (0,50), the target is (60,50).
		Vector3	_targetPos = _movePos-_parentTransform.localPosition+_startPos;
		_targetPos.z = _startPos.z;
		while(true)
		{
			_currentTime += Time.deltaTime;
			if(_currentTime >= _sec)
			{
				break;
			}
			_transform.localPosition =  _startPos - (_startPos - _targetPos) * (1.0f - Mathf.Cos(_currentTime / _sec * 1.5707964f));
			yield return null;
		}
		// The badge returns to its start after the slide, and is redrawn only if it is still
		// active.
		_transform.localPosition = _startPos;

		if(_objectSequence.activeInHierarchy)
			SetSequenceShow();
	}

	IEnumerator ProcessSequenceCheck()
	{
		while (true) {			
			// Checks every 0.5 seconds. While the data or its character is missing, it keeps
			// waiting instead of exiting.
			if (_battleCharData != null && _battleCharData.GetChar () != null) {
				if (BattlePlayManager.IsSequenceLocalView ()) {
					if (_battleCharData.GetSequence () != _sequence) {
						break;
					}
				} else {
					if (_battleCharData.GetWorldSequence () != _sequence) {
						break;
					}
				}
			}
			yield return new WaitForSeconds (0.5f);
		}

		if (_objectSequence.activeInHierarchy)
			SetSequenceShow ();
	}

	void AutoSequenceNumberEffPlay()
	{
		StopCoroutine(ProcessSequenceCheck());
		// Hiding the number first lets SetSequenceShow reactivate it, so a non-zero sequence
		// toggles the number object off and on.
		_objectNumber.SetActive (false);
		SetSequenceShow ();
	}
}
